using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace FlightAddonManager
{
    public partial class App : Application
    {
        /// <summary>
        /// Check for an already running instance of Addon Manager to prevent multiple activations
        /// </summary>
        /// <returns>The Process object of the other instance or null if this is the only instance</returns>
        static public Process PriorProcess() => (from p in Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName) 
                                                 where p.Id != Process.GetCurrentProcess().Id && p.MainModule.FileName == Process.GetCurrentProcess().MainModule.FileName
                                                 select p).FirstOrDefault();

        /// <summary>
        /// Runs the single-instance check before base startup. A prior copy must match both the
        /// process name and the executable path, so a same-named program started from another
        /// folder does not count.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            // Check for a prior running instance and exit if one is found
            if (PriorProcess() != null)
            {
                MessageBox.Show("Another instance of Addon Manager is already running.  Please close that one first.", "Addon Manager is already running", MessageBoxButton.OK, MessageBoxImage.Hand);
                this.Shutdown();
                return;
            }

            // Finish initialization as normal
            base.OnStartup(e);
        }
    }
}
