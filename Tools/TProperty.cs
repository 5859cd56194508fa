using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Tools
{
    public class TProperty
    {
        [DllImport("user32.dll")]
        private static extern int GetWindowThreadProcessId(IntPtr hWnd, out int processId);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int count);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindow(string className, string title);

        // Function to get id of process that owns the window
        public static int GetProcessIdFromWindow(int hwnd)
        {
            int pid;
            GetWindowThreadProcessId(new IntPtr(hwnd), out pid);
            return pid;
        }

        // Function to get title of window
        public static string getWindowTitle(IntPtr hwnd)
        {
            // Titles longer than 255 characters are cut, because the count includes the
            // terminating null.
            StringBuilder title = new StringBuilder(256);
            GetWindowText(hwnd, title, title.Capacity);
            return title.ToString();
        }

        // Function to check that process has a main window to manage
        public static bool ValidProcess(string name, string title)
        {
            return title != string.Empty && FindWindow(null, title) != IntPtr.Zero;
        }
    }
}
