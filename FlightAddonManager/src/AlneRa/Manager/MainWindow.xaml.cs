/*
 * Main window that connects commands to click handlers and binds the addon list to the shared
 * DLCManager instance. Install lets the user pick a .flightAddon file and starts an asynchronous
 * install. Uninstall is enabled only for a selected third-party addon and removes it by ID after a
 * confirmation. Help opens the about window modally, and exit shuts the application down.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;

namespace AlneRa.Manager
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Help, Click_About));
            this.CommandBindings.Add(new CommandBinding(AddonManagerCommands.Install, Click_Install));
            // WPF re-evaluates this check to enable or disable Uninstall: it is off when nothing
            // is selected, the selection is not an InstalledAddon, or the addon is not
            // third-party.
            this.CommandBindings.Add(new CommandBinding(AddonManagerCommands.Uninstall, Click_Uninstall,
                delegate(object sender, CanExecuteRoutedEventArgs e)
                {
                    var selected = Addons.SelectedItem as InstalledAddon;
                    e.CanExecute = selected != null && selected.AddonPackage.IsThirdPartyAddon;
                }));
            this.CommandBindings.Add(new CommandBinding(AddonManagerCommands.Exit, Click_Exit));

            // List bindings resolve against the manager singleton, so the list shows the manager's
            // state.
            Addons.DataContext = DLCManager.Instance;
        }

        private void Click_Install(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Addon|*.flightAddon";
            // ShowDialog returns bool?, so comparing with true treats both null and false as a
            // cancel.
            if (true == dlg.ShowDialog())
            {
                // The handler does not wait for the install and returns at once.
                DLCManager.InstallAddonAsync(dlg.FileName);
            }
        }

        private void Click_Uninstall(object sender, RoutedEventArgs e) 
        {
            var addon = Addons.SelectedItem as InstalledAddon;

            // Repeats the CanExecute rule, so only third-party addons reach removal.
            if (false == addon.AddonPackage.IsThirdPartyAddon) { return; }

            if (System.Windows.MessageBoxResult.Yes == MessageBox.Show("Are you sure you would like to uninstall '" + addon.AddonPackage.Name +
                "'?  This will premanently remove the files from your disk.  If you would just like to temporarily disable it, use the check box instead.",
                "Uninstall Addon", MessageBoxButton.YesNo, MessageBoxImage.Question))
            {
                // The ID is copied before the reference is dropped, because removal works by ID;
                // the out result is discarded.
                var id = addon.AddonPackage.ID;
                addon = null;
                DLCManager.Instance.UninstallAddon(id, out _);
            }
        }

        private void Click_Exit(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void Click_About(object sender, RoutedEventArgs e)
        {
            var about = new About("Flight Addon Manager Beta");
            about.ShowDialog();
        }
    }
}
