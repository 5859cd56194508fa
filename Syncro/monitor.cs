/*
 * Scans running processes and open shell windows and registers each one on the currently active
 * screen through Add.toTask. Update runs the process scan first and the shell-window scan second,
 * through delegates bound in the constructor. Processes that pass TProperty.ValidProcess get an
 * Exited handler that removes their entries from the shared maps. A process that throws while it
 * is being checked has its main window title put on the internal exception list instead.
 */
using System;
using System.Windows;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Tools;
using SHDocVw;
using System.Threading;

namespace Syncro
{
    public class Monitor
    {
        private delegate void update_app();
        private delegate void update_ex();
        ActiveWin aw = new ActiveWin();
        
        update_app upa = null;
        update_ex upe = null;

        public Monitor()
        {
            upa = update_App_List;
            upe = update_Explorer_List;
        }

        // Function to update bar containing window and process id and screen containing window and number of screen
        private void update_App_List()
        {
            Process p;
            Process[] ps = Process.GetProcesses();
            for (int i = 0; i < ps.Length; i++)
            {
                p = ps[i];
                try
                {
                    if (TProperty.ValidProcess(p.ProcessName,p.MainWindowTitle))
                    {
                        
                        try
                        {
                            // Attaching the exit handler can fail for some processes; that failure
                            // is ignored so the window is still registered.
                            p.Exited += new EventHandler(p_Exited);
                            p.EnableRaisingEvents = true;
                        }
                        catch (Exception) { }
                        Syncro.Add.toTask(p.MainWindowHandle, Syncro.ActiveWin.number, p.MainWindowTitle);
                    }
                }
                catch(Exception){
                    // Titles on the internal list are later skipped by Add.toTask and left alone
                    // by View.ShowWindow.
                    AppList.ExceptionList.internalList.Add(p.MainWindowTitle);
                }

            }
        }

        // Function to add internet explorer to the right place
        private void update_Explorer_List()
        {
            try
            {
                // Creates a COM object from the fixed class ID and enumerates it as ShellWindows,
                // registering each window by its handle and current title.
                Type shellType = Type.GetTypeFromCLSID(new Guid("9BA05972-F6A8-11CF-A442-00A0C90A8F39"));
                ShellWindows shellWindows = (ShellWindows)Activator.CreateInstance(shellType);
                foreach (InternetExplorer ie in shellWindows)
                {
                    IntPtr ie_id = new IntPtr(ie.HWND);
                    Syncro.Add.toTask(ie_id, Syncro.ActiveWin.number, TProperty.getWindowTitle(ie_id));
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
   
        // Event to check closing of application
        void p_Exited(object sender, EventArgs e)
        {
            try
            {
                // Exited is raised on a thread-pool thread, which is why appDelete takes the lock;
                // errors are shown to the user, not thrown.
                Process p = sender as Process;
                DeleteTask.appDelete(p.Id);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        // Function to update monitor
        public void Update()
        {
            upa();
            upe();
        }

    }
}
