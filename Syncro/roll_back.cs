/*
 * Shows every registered window in the taskbar again, across all processes, holding the shared
 * lock so that exit events cannot remove entries partway through the loop.
 */
namespace Syncro
{
    public class RollBack
    {
        public static void Roll()
        {
            lock (AppList.Task.sync)
            {
                foreach (int pid in AppList.Task.bar.Keys)
                {

                    foreach (string window in AppList.Task.bar[pid].Keys)
                    {
                        Tools.View.ShowWindowInTaskbar(AppList.Task.bar[pid][window]);
                    }
                }
            }
        }
    }
}
