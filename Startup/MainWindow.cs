/*
 * Shows a toolbar whose position, color, topmost flag and button count come from AppList.Config,
 * so the config must be filled before the constructor runs. A left click on a numbered button
 * makes that screen active and shows it through Syncro.View. A right click lists every window in
 * AppList.Task.bar and sends the one picked to that button's screen. A one-second timer calls
 * monitor.Update. Closing the form stops the timer, calls Change.windowRollBack(0) and then
 * RollBack.Roll.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AppList;
using Syncro;

namespace Startup
{
    // Toolbar with one button per screen
    public class MainWindow : Form
    {
        private Syncro.Monitor monitor = new Syncro.Monitor();
        /// <summary>
        /// A Windows Forms timer, so each tick, and any message box it raises, runs on the UI
        /// thread.
        /// </summary>
        private Timer timer = new Timer();

        public MainWindow()
        {
            Text = "+MainWindow";
            TopMost = AppList.Config.Most.Top;
            StartPosition = FormStartPosition.Manual;
            // The casts drop any fraction of the configured coordinates, so 10.7 becomes 10.
            Location = new Point((int)AppList.Config.LocationComp._left, (int)AppList.Config.LocationComp._top);
            BackColor = Color.FromName(AppList.Config.ColorComp.EliColor);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            FlowLayoutPanel panel = new FlowLayoutPanel { AutoSize = true };
            for (int n = 0; n < AppList.Config.Display.Number; n++)
            {
                // Tag holds the zero-based screen index while the text is one-based: the button
                // labelled 3 has Tag 2.
                Button button = new Button { Text = (n + 1).ToString(), Tag = n, Width = 40 };
                button.Click += screen_Click;
                button.MouseUp += screen_MouseUp;
                panel.Controls.Add(button);
            }
            Controls.Add(panel);
            timer.Interval = 1000;
            timer.Tick += timer_Tick;
            timer.Start();
            FormClosing += MainWindow_FormClosing;
        }

        // Event to switch screen
        void screen_Click(object sender, EventArgs e)
        {
            try
            {
                int n = (int)((Button)sender).Tag;
                ActiveWin.number = n;
                Syncro.View.ShowWindow(n);
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message);
            }
        }

        // Event to offer the windows to send to a screen
        void screen_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;
            Button button = (Button)sender;
            ContextMenuStrip menu = new ContextMenuStrip();
            // Holding Task.sync keeps the dictionaries from changing while they are enumerated;
            // the tests call DeleteTask.appDelete from another thread.
            lock (AppList.Task.sync)
            {
                foreach (int pid in AppList.Task.bar.Keys)
                {
                    foreach (string title in AppList.Task.bar[pid].Keys)
                    {
                        IntPtr hwnd = AppList.Task.bar[pid][title];
                        // hwnd and title are declared inside the loops, so each menu item captures
                        // its own window.
                        menu.Items.Add(title, null, (s, a) => send(hwnd, title, (int)button.Tag));
                    }
                }
            }
            menu.Show(button, e.Location);
        }

        void send(IntPtr hwnd, string title, int n)
        {
            try
            {
                active.HWND = hwnd;
                active.Title = title;
                Change.window(active.HWND, active.Title, n);
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message);
            }
        }

        // Event to watch for new windows
        void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                monitor.Update();
            }
            catch (Exception x)
            {
                // Stopping first keeps further ticks from raising more message boxes while this
                // one is open; monitoring does not restart.
                timer.Stop();
                MessageBox.Show(x.Message);
            }
        }

        // Event to show every window again on exit
        void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                timer.Stop();
                Change.windowRollBack(0);
                RollBack.Roll();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message);
            }
        }
    }
}
