namespace Syncro
{
    public class RollBack
    {
        public static void Roll()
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
