/*
 * Builds the initial window registry for the application: it gathers the main window handles of
 * the processes that pass a filter and the handles of open shell windows, then files each handle
 * by owner key and window title in the shared Task.bar and Task.screen tables. The init
 * constructor first replaces those tables and the exclusion lists with fresh ones, then stores the
 * exclusion lists, then fills the tables while holding Task.sync. AllApplication and AllExplorer
 * only collect handles, and AllApplication also hooks each process's exit so that process is
 * removed later. varConfig copies startup settings into Config and can create a Startup-folder
 * shortcut.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using SHDocVw;
using Syncro;
using AppList;
using Config = AppList.Config;
using System.Diagnostics;
using Tools;



namespace Startup
{
	public class init
    {
        /// <summary>
        /// Any exception from setup, including a rethrown one from Softlist, is caught here and
        /// shown in a message box, so constructing init never throws and may leave the tables
        /// partly filled.
        /// </summary>
        public init(List<string> exterlist)
        {
            try
            {
                initList();
                ExceptList(ref exterlist);
                // Filling happens under Task.sync so other code locking the same object never sees
                // the tables half built.
                lock (Task.sync)
                {
                    Softlist();
                }
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message);
            }

        }

        /// <summary>
        /// Sets the location first and then the remaining settings, both through varConfig.
        /// </summary>
        public void setEnvironmentVariables(string color, int scr, bool topmost, double left, double top, bool starter)
        {
            varConfig.setLocationVaribles(top, left);
            varConfig.setVaribles(color, scr, topmost, starter);
        }

        /// <summary>
        /// Discards all previous contents: both exclusion lists and both tables start empty, so
        /// calling this again forgets every window already registered.
        /// </summary>
        private void initList()
        {
            ExceptionList.externalList = new List<string>();
            ExceptionList.internalList = new List<string>();

            Task.bar = new Dictionary<int, Dictionary<string, IntPtr>>();

            Task.screen = new Dictionary<int, Dictionary<string, int>>();
        }

        /// <summary>
        /// Task.bar maps an owner key to title→handle and Task.screen maps the same key to
        /// title→number, and both get the same keys. For example, two windows of process 42 titled
        /// "A" and "B" give bar[42] = {A: handleA, B: handleB} and screen[42] = {A: 0, B: 0}.
        /// </summary>
        private void Softlist()
        {
            try
            {

                AllApplication allApp = new AllApplication();

                foreach (var app in allApp.appHandlers())
                {

                    int pid = TProperty.GetProcessIdFromWindow(app.ToInt32());

                    // The first window of a process creates the inner dictionaries, and later
                    // windows of the same process are added to them.
                    if (!Task.bar.ContainsKey(pid))
                    {

                        Task.bar.Add(pid, new Dictionary<string, IntPtr>());

                        Task.screen.Add(pid, new Dictionary<string, int>());

                        Task.bar[pid].Add(TProperty.getWindowTitle(app), app);

                        Task.screen[pid].Add(TProperty.getWindowTitle(app), 0);

                    }

                    else
                    {
                        // Dictionary.Add throws if this process already has a window with the same
                        // title, which ends the whole scan.
                        Task.bar[pid].Add(TProperty.getWindowTitle(app), app);
                        Task.screen[pid].Add(TProperty.getWindowTitle(app), 0);

                    }

                }


                AllExplorer allExpl = new AllExplorer();

                foreach (var app in allExpl.handlerList())
                {

                    // Shell windows are keyed by their handle value, not by a process id, and Add
                    // throws if that key is already present.
                    Task.bar.Add(app.ToInt32(), new Dictionary<string, IntPtr>());

                    Task.screen.Add(app.ToInt32(), new Dictionary<string, int>());

                    Task.bar[app.ToInt32()].Add(TProperty.getWindowTitle(app), app);

                    Task.screen[app.ToInt32()].Add(TProperty.getWindowTitle(app), 0);

                }



            }
            catch (Exception x)
            {

                // Only the message is kept, and the original exception type and stack trace are
                // dropped.
                throw new Exception(x.Message);
            }
        }

		// Create window that require delected from window list
        private void ExceptList(ref List<string> list)
        {
            // The caller's list object itself becomes the external list, so later changes to it by
            // the caller show up here.
            ExceptionList.externalList = list;
            ExceptionList.internalList = Excep();
        }

        /// <summary>
        /// Returns a new list of 13 fixed names on each call, which becomes the internal exclusion
        /// list.
        /// </summary>
        private List<string> Excep()
        {
            List<string> res = new List<string>();
            res.Add("Sticky Note");
            res.Add("Program Manager");
            res.Add("+MainWindow");
            res.Add("+Indicator");
            res.Add("Start menu");
            res.Add("StikyNot");
            res.Add("Network Flyout");
            res.Add("View Available Networks");
            res.Add("sidebar");
            res.Add("Notification Area Icons");
            res.Add("Start");
            res.Add("dfrgui");
            res.Add("cleanmgr");
            return res;
        }
    }




    class AllApplication
    {

        List<IntPtr> apps = new List<IntPtr>();

		// Create all process window's handler and add it to temp list.
        public AllApplication()
        {
            try
            {

                Process[] p = Process.GetProcesses();

                for (int n = 0; n < p.Length; n++)
                {
                    Process app = p[n];

                    // Only processes that TProperty.ValidProcess accepts by name and main window
                    // title are collected.
                    if (TProperty.ValidProcess(app.ProcessName, app.MainWindowTitle))
                    {

                        // Subscribing can fail for some processes, for example where access is
                        // denied. The failure is ignored and the handle is still added, so such a
                        // process is listed but never removed on exit.
                        try
                        {
                            app.Exited += new EventHandler(p_Exited);
                            app.EnableRaisingEvents = true;

                        }
                        catch (Exception)
                        { }

                        apps.Add(app.MainWindowHandle);
                    }
                }


            }
            catch (Exception x)
            {

                throw new Exception(x.Message);
            }
        }

        /// <summary>
        /// Raised when a watched process ends, and passes its id to DeleteTask.appDelete. Errors
        /// are shown in a message box instead of being rethrown.
        /// </summary>
        void p_Exited(object sender, EventArgs e)
        {
            try
            {
                Process app = sender as Process;
                DeleteTask.appDelete(app.Id);
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message);
            }

        }

        public List<IntPtr> appHandlers()
        {
            return apps;
        }

    }

    class AllExplorer
    {

        private SHDocVw.ShellWindows shell =
                  new SHDocVw.ShellWindows();

        private List<IntPtr> windows = new List<IntPtr>();

		// Collect the handlers of all explorer windows
        public AllExplorer()
        {
            try
            {

                SHDocVw.ShellWindows shellWindows = new SHDocVw.ShellWindows();


                // Each item of the ShellWindows collection gives its top-level window handle
                // through HWND, which is wrapped as an IntPtr.
                foreach (SHDocVw.InternetExplorer ie in shellWindows)
                {

                    IntPtr window = new IntPtr(ie.HWND);
                    windows.Add(window);


                }




            }
            catch (Exception x)
            {

                throw new Exception(x.Message);
            }



        }

        public List<IntPtr> handlerList()
        {
            return windows;
        }

    }

    class varConfig
    {
		///<summary>
		/// Add evironment variables to configuration.
		/// </summary>
		/// <param name="color">Color for combination window application if color value is samely.</param>
        public static void setVaribles(string color, int Displays, bool topMost, bool _starter)
        {
            Config.Most.Top = topMost;

            Config.Display.Number = Displays;

            Config.ColorComp.EliColor = color;

            Config.starter.startup = _starter;

            if(_starter)
            {
                if (!File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Startup)+ "\\MultiViewer.lnk"))
                {
                    string _source = Directory.GetCurrentDirectory() + "\\Screen Extender.exe";
                    string _srt = Environment.GetFolderPath(Environment.SpecialFolder.Startup)+ "\\MultiViewer.lnk";
                    CreateShortcut(_source, _srt, "ScreenExtender Shortcut", "", "", Directory.GetCurrentDirectory());
                }
            }
            
        }

		///<summary>
		/// Set default postion of startup
		/// </summary>
        public static void setLocationVaribles(double top, double left)
        {
            Config.LocationComp._left = left;
            Config.LocationComp._top = top;
        }

        /// <summary>
        /// Creates the shortcut.
        /// </summary>
        /// <param name="SourceFile">Fully qualified path to the source file of the shortcut,
        /// For example: "C:\Windows\system32\notepad.exe"</param>
        /// <param name="ShortcutFile">Fully qualified path to where the shortcut file will be created,
        /// For example: "C:\Users\Public\Desktop\Notepad.lnk"</param>
        /// <param name="Description">Menu text description of the shortcut item
        /// that will be displayed to a user, For example: "Notepad application"</param>
        /// <param name="Arguments">Command line arguments or parameters of the item. For example: "C:\example.txt"</param>
        /// <param name="HotKey">Hot key combination necessary to execute this item</param>
        /// <param name="WorkingDirectory">Default starting folder of the item</param>
        public static void CreateShortcut(string SourceFile, string ShortcutFile, string Description, string Arguments, string HotKey, string WorkingDirectory)
        {
            // Null and empty paths both raise ArgumentNullException.
            if (string.IsNullOrEmpty(SourceFile)) throw new ArgumentNullException("SourceFile");
            if (string.IsNullOrEmpty(ShortcutFile)) throw new ArgumentNullException("ShortcutFile");

            // Uses the Windows Script Host COM object, and CreateShortcut opens or prepares the
            // .lnk at the given path. Nothing is written until Save runs.
            var shell = new IWshRuntimeLibrary.WshShell();
            var shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(ShortcutFile);
            shortcut.TargetPath = SourceFile;
            shortcut.Description = Description;
            // Optional properties are set only when non-empty, so empty strings leave the
            // shortcut's defaults in place.
            if (!string.IsNullOrEmpty(Arguments)) shortcut.Arguments = Arguments;
            if (!string.IsNullOrEmpty(HotKey)) shortcut.Hotkey = HotKey;
            if (!string.IsNullOrEmpty(WorkingDirectory)) shortcut.WorkingDirectory = WorkingDirectory;
            shortcut.Save();
        }

        /// <summary>
        /// Writes a ".url" file in INI form on the desktop, named linkName plus ".url", that points
        /// at this assembly's location with a file URL. An existing file of that name is
        /// overwritten.
        /// </summary>
        private void appShortcutToDesktop(string linkName)
        {
            string deskDir = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

            using (StreamWriter writer = new StreamWriter(deskDir + "\\" + linkName + ".url"))
            {
                string app = System.Reflection.Assembly.GetExecutingAssembly().Location;

                string ico = Directory.GetCurrentDirectory();
                ico += @"\computerico";

                writer.WriteLine("[InternetShortcut]");
                writer.WriteLine("URL=file:///" + app);
                writer.WriteLine("IconIndex=0");
                // Backslashes become forward slashes, so a folder "D:\App" yields
                // "IconFile=D:/App/computerico".
                string icon = ico.Replace('\\', '/');
                writer.WriteLine("IconFile=" + icon);

                writer.Flush();
            }
        }

    }
}
