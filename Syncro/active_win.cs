using System.Windows;

namespace Syncro
{
    public class ActiveWin
    {
        /// <summary>
        /// Static, so one value is shared process-wide; starts at 0.
        /// </summary>
        private static int num;

        // Property to get and set current screen
        public static int number
        {
            get
            {
                return num;
            }
            set
            {
                num = value;
            }
        }
    }
}
