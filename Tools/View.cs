using System;
using System.Runtime.InteropServices;

namespace Tools
{
    public class View
    {
        private const int SW_HIDE = 0;
        private const int SW_SHOW = 5;

        /// <summary>
        /// The return value reports the previous visibility, not success, and is ignored.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int command);

        // Function to take window off desktop and taskbar
        public static void HideWindowInTaskbar(IntPtr hwnd)
        {
            // A hidden window also loses its taskbar button.
            ShowWindow(hwnd, SW_HIDE);
        }

        // Function to put window back on desktop and taskbar
        public static void ShowWindowInTaskbar(IntPtr hwnd)
        {
            ShowWindow(hwnd, SW_SHOW);
        }
    }
}
