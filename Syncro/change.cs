/*
 * Moves tracked windows between screens and clamps screen numbers back down at shutdown. window
 * retags every entry with a matching title across all process keys under AppList.Task.sync and
 * hides it from the taskbar; for a title on the external exception list it instead offers to lift
 * the exception and register the window through Add.toTask. Errors are rethrown as a plain
 * Exception carrying only the original message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syncro;
using System.Windows;
using System.Windows.Interop;
using System.Diagnostics;
namespace Syncro
{
    public class Change
    {

        // Function to add a window in diffrent screen and handle exceptions
        public static void window(IntPtr HWND, String title, int scr)
        {
            try
            {
                // Nothing happens when the target screen is the one currently active.
                if (scr != ActiveWin.number)
                {
                    if (title != string.Empty && !AppList.ExceptionList.externalList.Contains(title) && !AppList.ExceptionList.internalList.Contains(title))
                    {
                        lock (AppList.Task.sync)
                        {
                            foreach (int pid in AppList.Task.screen.Keys)
                            {
                                // The same title can be tracked under several process keys, and
                                // each match is moved, so two windows with the same title follow
                                // each other.
                                if (AppList.Task.screen[pid].ContainsKey(title))
                                {
                                    AppList.Task.screen[pid][title] = scr;
                                    Tools.View.HideWindowInTaskbar(AppList.Task.bar[pid][title]);
                                }
                            }
                        }
                    }
                    else
                    {
                        // An empty title, or one only on the internal list, falls through to here
                        // and is left unchanged.
                        if (AppList.ExceptionList.externalList.Contains(title))
                        {
                            if (MessageBox.Show(title + " is on the exception list. To add " + title + " to specific window you must remove it from the exception. Do you want to remove " + title + " from the exception list?", "Invalid Action", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                            {
                                if (AppList.ExceptionList.externalList.Contains(title))
                                {
                                    AppList.ExceptionList.externalList.Remove(title);
                                    // The window is registered on the target screen and hidden at
                                    // once, because that screen is not the active one.
                                    Syncro.Add.toTask(HWND, scr, title);
                                    Tools.View.HideWindowInTaskbar(HWND);

                                }
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        // Function to roll back to the start point when program closes
        public static void windowRollBack(int num)
        {
            lock (AppList.Task.sync)
            {
                // Titles are gathered first and reassigned in a second pass, matched by title
                // across all processes: with num 2, a window at screen 4 moves to 2, and a window
                // with the same title under another process at screen 1 is also set to 2.
                List<string> l = new List<string>();
                foreach (int pid in AppList.Task.screen.Keys)
                {
                    foreach (string window in AppList.Task.screen[pid].Keys)
                    {
                        if (AppList.Task.screen[pid][window] > num)
                        {
                            l.Add(window);
                        }
                    }
                }
                foreach (int pid in AppList.Task.screen.Keys)
                {
                    for (int i = 0; i < l.Count; i++)
                    {
                        if (AppList.Task.screen[pid].ContainsKey(l[i]))
                        {
                            AppList.Task.screen[pid][l[i]] = num;
                        }
                    }
                }
            }
        }
            private static int getPID(int hwnd)
            {
                try
                {
                    // Windows of the explorer process map to 0; all others map to their owning
                    // process ID.
                    Process proc = Process.GetProcessById(Tools.TProperty.GetProcessIdFromWindow(hwnd));
                    if (proc.ProcessName.ToLower() == "explorer")
                        return 0;
                    return Tools.TProperty.GetProcessIdFromWindow(hwnd);
                }
                catch(Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
        
        }
}
