/*
 * Drops a closed process from both window maps, keyed by its process ID, holding the shared lock
 * because it is called from process-exit events.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Syncro
{
    public class DeleteTask
    {
        // Function to cut out owners of window that is closed
        public static void appDelete(int pid)
        {
            try
            {
                lock (AppList.Task.sync)
                {
                    // Removing a key that is not present does nothing.
                    AppList.Task.bar.Remove(pid);
                    AppList.Task.screen.Remove(pid);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}
