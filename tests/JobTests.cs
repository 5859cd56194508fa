/*
 * Runs each job against real top-level windows of class CabinetWClass, which ShellWindows
 * enumerates, so init's scan picks up any that exist when it runs. The jobs share static state in
 * Task, Config and ExceptionList, so tests run one at a time and each rebuilds that state with new
 * init. xUnit disposes the instance after each test, destroying its windows so the next scan does
 * not see them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using AppList;
using Startup;
using Syncro;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of the program, each on windows of its own made with the user32 stand-in.
public class JobTests : IDisposable
{
    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    static extern IntPtr CreateWindowEx(int exStyle, string className, string title, int style, int x, int y,
        int width, int height, IntPtr parent, IntPtr menu, IntPtr instance, IntPtr param);

    [DllImport("user32.dll")]
    static extern bool DestroyWindow(IntPtr hwnd);

    [DllImport("user32.dll")]
    static extern bool IsWindowVisible(IntPtr hwnd);

    readonly List<IntPtr> windows = new List<IntPtr>();

    IntPtr Window(string title)
    {
        // Style 0 creates the window without WS_VISIBLE; each handle is recorded so Dispose can
        // destroy it.
        IntPtr hwnd = CreateWindowEx(0, "CabinetWClass", title, 0, 0, 0, 100, 100, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
        Assert.NotEqual(IntPtr.Zero, hwnd);
        windows.Add(hwnd);
        return hwnd;
    }

    public void Dispose()
    {
        windows.ForEach(hwnd => DestroyWindow(hwnd));
    }

    [Fact]
    public void StartupScanListsExplorerWindowsOnScreenZero()
    {
        IntPtr documents = Window("Documents"), pictures = Window("Pictures");
        List<string> exceptions = new List<string> { "Excepted" };

        new init(exceptions);

        // Windows found by the startup scan are keyed by their handle's integer value rather than
        // by a process id, and they start on screen 0.
        Assert.Equal(documents, Task.bar[documents.ToInt32()]["Documents"]);
        Assert.Equal(pictures, Task.bar[pictures.ToInt32()]["Pictures"]);
        Assert.Equal(0, Task.screen[documents.ToInt32()]["Documents"]);
        Assert.Equal(0, Task.screen[pictures.ToInt32()]["Pictures"]);
        // The exception list is kept by reference, not copied, and an internal list of titles is
        // filled alongside it.
        Assert.Same(exceptions, ExceptionList.externalList);
        Assert.Contains("Program Manager", ExceptionList.internalList);
    }

    [Fact]
    public void SettingsLandInConfigAndWriteTheStartupShortcut()
    {
        string shortcut = Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\MultiViewer.lnk";
        // Deleting before and after makes the assertion read only the file this call writes.
        File.Delete(shortcut);
        try
        {
            new init(new List<string>()).setEnvironmentVariables("Red", 3, true, 10, 20, true);

            Assert.Equal("Red", AppList.Config.ColorComp.EliColor);
            Assert.Equal(3, AppList.Config.Display.Number);
            Assert.True(AppList.Config.Most.Top);
            Assert.Equal(10, AppList.Config.LocationComp._left);
            Assert.Equal(20, AppList.Config.LocationComp._top);
            Assert.True(AppList.Config.starter.startup);
            Assert.Contains("TargetPath=" + Directory.GetCurrentDirectory() + "\\Screen Extender.exe", File.ReadAllLines(shortcut));
        }
        finally
        {
            File.Delete(shortcut);
        }
    }

    [Fact]
    public void SwitchingScreenShowsItsWindowsHidesOthersAndSkipsExceptions()
    {
        IntPtr first = Window("First"), second = Window("Second"), excepted = Window("Excepted");
        new init(new List<string> { "Excepted" });
        // init puts every scanned window on screen 0, so only Second is moved to screen 1.
        Task.screen[second.ToInt32()]["Second"] = 1;

        ActiveWin.number = 1;
        Syncro.View.ShowWindow(1);

        // First, on screen 0, is hidden; Excepted is also on screen 0 but stays visible because
        // its title is in the exception list.
        Assert.False(IsWindowVisible(first));
        Assert.True(IsWindowVisible(second));
        Assert.True(IsWindowVisible(excepted));
    }

    [Fact]
    public void RollingBackMovesHigherScreensDown()
    {
        IntPtr zero = Window("Zero"), two = Window("Two"), three = Window("Three");
        new init(new List<string>());
        Task.screen[two.ToInt32()]["Two"] = 2;
        Task.screen[three.ToInt32()]["Three"] = 3;

        // With argument 1, screens 2 and 3 both end at 1 and screen 0 is left alone.
        Change.windowRollBack(1);

        Assert.Equal(0, Task.screen[zero.ToInt32()]["Zero"]);
        Assert.Equal(1, Task.screen[two.ToInt32()]["Two"]);
        Assert.Equal(1, Task.screen[three.ToInt32()]["Three"]);
    }

    [Fact]
    public void RollShowsHiddenWindowsAgain()
    {
        IntPtr first = Window("First"), second = Window("Second");
        new init(new List<string>());
        // All windows are on screen 0, so showing screen 1 hides them.
        Syncro.View.ShowWindow(1);
        Assert.False(IsWindowVisible(first));

        RollBack.Roll();

        Assert.True(IsWindowVisible(first));
        Assert.True(IsWindowVisible(second));
    }

    [Fact]
    public void DeletingAClosedProgramForgetsOnlyIt()
    {
        IntPtr closed = Window("Closed"), open = Window("Open");
        new init(new List<string>());

        // appDelete drops the key from both dictionaries and leaves the other entries untouched.
        DeleteTask.appDelete(closed.ToInt32());

        Assert.False(Task.bar.ContainsKey(closed.ToInt32()));
        Assert.False(Task.screen.ContainsKey(closed.ToInt32()));
        Assert.True(Task.bar.ContainsKey(open.ToInt32()));
        Assert.True(Task.screen.ContainsKey(open.ToInt32()));
    }

    [Fact]
    public void AProgramClosingWhileScreensSwitchBreaksNoLoop()
    {
        // init runs before the windows exist, so they enter Task only through Add.toTask, grouped
        // under this test's process id. The other thread keeps deleting that id while this one
        // adds, switches and rolls back, and the test passes if no loop throws.
        new init(new List<string>());
        int pid = Process.GetCurrentProcess().Id;
        IntPtr first = Window("First"), second = Window("Second");
        ManualResetEvent done = new ManualResetEvent(false);
        Thread exits = new Thread(() => { while (!done.WaitOne(0)) DeleteTask.appDelete(pid); });
        exits.Start();
        try
        {
            for (int n = 0; n < 100; n++)
            {
                Add.toTask(first, 0, "First");
                Add.toTask(second, 1, "Second");
                // n % 2 alternates between screens 0 and 1 each round.
                Syncro.View.ShowWindow(n % 2);
                Change.windowRollBack(0);
                RollBack.Roll();
            }
        }
        finally
        {
            done.Set();
            exits.Join();
        }
    }

    [Fact]
    public void NewWindowsJoinTheirProcessUnlessExcepted()
    {
        // Here too init runs first, so the three windows come only from Add.toTask, which files
        // them under the creating process with the given screen and skips titles in the exception
        // list.
        new init(new List<string> { "Excepted" });
        int pid = Process.GetCurrentProcess().Id;
        IntPtr first = Window("First"), second = Window("Second"), excepted = Window("Excepted");

        Add.toTask(first, 2, "First");
        Add.toTask(second, 3, "Second");
        Add.toTask(excepted, 2, "Excepted");

        Assert.Equal(first, Task.bar[pid]["First"]);
        Assert.Equal(second, Task.bar[pid]["Second"]);
        Assert.Equal(2, Task.screen[pid]["First"]);
        Assert.Equal(3, Task.screen[pid]["Second"]);
        Assert.False(Task.bar[pid].ContainsKey("Excepted"));
    }

    [Fact]
    public void OnlyProcessesWithAnExistingWindowTitleAreValid()
    {
        // One untitled window exists, yet an empty title is still invalid; the name argument plays
        // no part in the result.
        Window("");
        Window("Existing");

        Assert.False(Tools.TProperty.ValidProcess("mono", ""));
        Assert.False(Tools.TProperty.ValidProcess("mono", "No such window"));
        Assert.True(Tools.TProperty.ValidProcess("mono", "Existing"));
    }
}
