using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace DesktopTweet
{
    /// <summary>
    /// Main program class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Checks to see if an instance of DesktopTweet is already running.
        /// </summary>
        /// <returns>True if another instance is running.</returns>
        static bool PrevInstanceExists()
        {
            // The check goes by process name only, so any process sharing this executable's name
            // counts as a running copy, including one started from another folder.
            String CurrentProcessName = Process.GetCurrentProcess().ProcessName;

            Process[] processes = Process.GetProcessesByName(CurrentProcessName);

            // The result always includes the current process, so one match means this is the only
            // copy. For example, a length of 2 means one other copy is running.
            if (processes.Length > 1)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Main entry point. Starts the app.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // If another instance of DesktopTweet is loaded, then
            // quit this instance.
            if (PrevInstanceExists())
            {
                // The copy that is already running is neither activated nor told about this
                // launch. This copy just exits after the message is closed.
                MessageBox.Show("Another copy of DesktopTweet is already running!",
                    "Error! Cannot start program!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Application.EnableVisualStyles();
            // Both calls must come before the first window is created, which is why they precede
            // Application.Run.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
