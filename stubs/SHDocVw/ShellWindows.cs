// Stand-in for Microsoft Internet Controls (SHDocVw): ShellWindows lists the open Explorer windows,
// the top-level windows of Explorer's window class CabinetWClass, found with user32's FindWindowEx.
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace SHDocVw
{
    public class ShellWindows : IEnumerable
    {
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindowEx(IntPtr parent, IntPtr after, string className, string title);

        public IEnumerator GetEnumerator()
        {
            // Finds CabinetWClass windows; real ShellWindows lists shell-registered windows
            // instead.
            for (IntPtr hwnd = FindWindowEx(IntPtr.Zero, IntPtr.Zero, "CabinetWClass", null); hwnd != IntPtr.Zero;
                 hwnd = FindWindowEx(IntPtr.Zero, hwnd, "CabinetWClass", null))
            {
                yield return new InternetExplorer { HWND = hwnd.ToInt32() };
            }
        }
    }

    public class InternetExplorer
    {
        public int HWND { get; set; }
    }
}
