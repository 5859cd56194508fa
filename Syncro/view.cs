/*
 * Applies a screen number to the taskbar. Every tracked window whose stored screen matches is
 * shown and every other window is hidden. Windows whose title or process name is on an exception
 * list are left as they are.
 */
using System;
using System.Linq;
using System.Diagnostics;
using Syncro;

namespace Syncro
{
    public class View
    {
      
        // Function to hide window and exceptions to show
        public static void ShowWindow(int screen)
        {
            try
            {
                lock (AppList.Task.sync)
                {
                    foreach (int pid in AppList.Task.screen.Keys)
                    {

                        // The outer keys come from screen but this loop reads bar, which relies on
                        // both maps keeping the same keys; with screen 2, a window stored at 2 is
                        // shown and one stored at 1 is hidden.
                        foreach (string window in AppList.Task.bar[pid].Keys)
                        {
                            if (!allowed(window, AppList.Task.bar[pid][window]))
                            {
                                if (AppList.Task.bar.ContainsKey(pid))
                                {
                                    if (AppList.Task.bar[pid].ContainsKey(window))
                                    {
                                        if ((screen == AppList.Task.screen[pid][window]))
                                        {
                                            Tools.View.ShowWindowInTaskbar(AppList.Task.bar[pid][window]);
                                        }
                                        else
                                        {
                                            Tools.View.HideWindowInTaskbar(AppList.Task.bar[pid][window]);

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrows with the message, inner exception and source joined into a single
                // string.
                throw new Exception(ex.Message  + ex.InnerException + ex.Source);
            }
        }

        // Function to be exception
        private static bool allowed(string name, IntPtr HWND)
        {
            
            Process proc = Process.GetProcessById(Tools.TProperty.GetProcessIdFromWindow(HWND.ToInt32()));
            if (AppList.ExceptionList.externalList.Contains(name))
                return true;
            if (AppList.ExceptionList.internalList.Contains(name))
                return true;
            if (AppList.ExceptionList.externalList.Contains(proc.ProcessName))
                return true;
            if (AppList.ExceptionList.internalList.Contains(proc.ProcessName))
                return true;
            return false;

        }




    }
}
