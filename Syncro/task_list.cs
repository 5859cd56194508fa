/*
 * Registers a window in the shared maps under a key from getPID: bar stores its handle and screen
 * stores its screen number, both indexed first by that key and then by title. A window whose
 * current title or owning process name is on an exception list is ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tools;
using System.Diagnostics;

namespace Syncro
{
    public class Add
    {
        
        // Function to add to appropriate lists
        public static void toTask(IntPtr handler, int screen, string title)
        {
                lock (AppList.Task.sync)
                {
                    // A new key gets fresh inner maps in both bar and screen, which keeps their
                    // key sets identical, as View.ShowWindow expects.
                    if (!AppList.Task.bar.ContainsKey(getPID(handler.ToInt32())) && !AppList.ExceptionList.externalList.Contains(TProperty.getWindowTitle(handler)) && !AppList.ExceptionList.internalList.Contains(TProperty.getWindowTitle(handler))&&!AppList.ExceptionList.internalList.Contains(Process.GetProcessById(TProperty.GetProcessIdFromWindow(handler.ToInt32())).ProcessName))
                    {
                        AppList.Task.bar.Add(getPID(handler.ToInt32()), new Dictionary<string, IntPtr>());
                        AppList.Task.screen.Add(getPID(handler.ToInt32()), new Dictionary<string, int>());
                        AppList.Task.bar[getPID(handler.ToInt32())].Add(title, handler);
                        AppList.Task.screen[getPID(handler.ToInt32())].Add(title, screen);
                    }
                    else
                    {
                        // This branch is reached when the key already exists or the window is
                        // excepted; this check filters out the excepted case, so the key is known
                        // to exist inside it.
                        if (!AppList.ExceptionList.externalList.Contains(TProperty.getWindowTitle(handler)) && !AppList.ExceptionList.internalList.Contains(TProperty.getWindowTitle(handler))&&!AppList.ExceptionList.internalList.Contains(Process.GetProcessById(TProperty.GetProcessIdFromWindow(handler.ToInt32())).ProcessName))
                        {
                            if (AppList.Task.bar[getPID(handler.ToInt32())].ContainsKey(title))
                            {
                                // A known title only gets its handle refreshed and keeps its
                                // screen number, so later rescans do not undo moves.
                                AppList.Task.bar[getPID(handler.ToInt32())][title] = handler;
                            }
                            else
                            {
                                AppList.Task.bar[getPID(handler.ToInt32())].Add(title, handler);
                                AppList.Task.screen[getPID(handler.ToInt32())].Add(title, screen);
                            }
                        }
                    }
                }
            
        }
        private static int getPID(int hwnd)
        {
            try
            {
                Process proc = Process.GetProcessById(TProperty.GetProcessIdFromWindow(hwnd));
                // An explorer window is keyed by its own handle, not by the shared process ID, so
                // each one gets separate entries: handle 4660 in explorer is keyed as 4660, while
                // a window of process 812 is keyed as 812.
                if (proc.ProcessName.ToLower() == "explorer")
                    return hwnd;
                return Tools.TProperty.GetProcessIdFromWindow(hwnd);
            
            }
            catch(Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
    
}
