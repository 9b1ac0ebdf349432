/*
 * Main editor window for one current addon settings object, which is created through New, loaded
 * from a file picked in a dialog, or loaded from the sole command-line argument. Routed command
 * bindings save, export or preview that addon. CurrentAddon raises PropertyChanged so XAML
 * bindings refresh whenever the addon is replaced, because the window is its own DataContext. Save
 * and Export stay disabled while no addon exists, and Refresh also needs a live connection.
 * Closing asks for confirmation when the addon reports unsaved changes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.IO;
using Microsoft.Win32;
using System.Windows.Input;
using System.Threading;

namespace AlneRa.AddonBuilder
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for CurrentAddon, null until an addon is created or loaded. Click_Refresh
        /// reads it directly, which behaves the same because the getter only returns it.
        /// </summary>
        AddonSettings currentAddon;

        public AddonSettings CurrentAddon
        {
            get
            {
                return currentAddon;
            }
            set
            {
                currentAddon = value;
                // Raised on every assignment, even when the same object is set again, so bindings
                // always rebind to the assigned addon.
                NotifyPropertyChanged("CurrentAddon");
            }
        }

        public MainWindow()
        {
            InitializeComponent();

            // Called synchronously, before any addon can be loaded from the command line below.
            AssetTypes.Initialize();

            // Batty Hack to start the asset locator initialization process
            ThreadPool.QueueUserWorkItem(state => { AssetLocator locator = AssetLocator.Instance; });

            // Probe the command line
            string[] args = Environment.GetCommandLineArgs();
            // Accepts exactly one argument after the program path, which must name an existing
            // file whose extension matches case-insensitively. For example, "Tool.exe
            // x.ADDONSETTINGS" loads, while two arguments or a missing file leave CurrentAddon
            // null.
            if ((args.Length == 2) && File.Exists(args[1]) && Path.GetExtension(args[1]).Equals(".addonSettings", StringComparison.CurrentCultureIgnoreCase))
            {
                CurrentAddon = AddonSettings.Load(args[1]);
            }

            this.CommandBindings.Add(new System.Windows.Input.CommandBinding(ApplicationCommands.New, new System.Windows.Input.ExecutedRoutedEventHandler(Click_New)));
            this.CommandBindings.Add(new System.Windows.Input.CommandBinding(ApplicationCommands.Open, new System.Windows.Input.ExecutedRoutedEventHandler(Click_Open)));
            // WPF's command manager re-queries these CanExecute handlers, so the commands enable
            // themselves once CurrentAddon becomes non-null. This lets their Executed handlers
            // assume an addon exists.
            this.CommandBindings.Add(new System.Windows.Input.CommandBinding(ApplicationCommands.Save, new System.Windows.Input.ExecutedRoutedEventHandler(Click_Save), (sender, e) => { e.CanExecute = CurrentAddon != null; }));
            this.CommandBindings.Add(new System.Windows.Input.CommandBinding(ApplicationCommands.Help, new System.Windows.Input.ExecutedRoutedEventHandler(Click_About)));
            this.CommandBindings.Add(new System.Windows.Input.CommandBinding(AddonBuilderCommands.Export, new System.Windows.Input.ExecutedRoutedEventHandler(Click_Export), (sender, e) => { e.CanExecute = CurrentAddon != null; }));
            // Refresh additionally requires the connection manager to report IsConnected, because
            // Click_Refresh hands the addon to the preview service.
            this.CommandBindings.Add(new System.Windows.Input.CommandBinding(AddonBuilderCommands.Refresh, new System.Windows.Input.ExecutedRoutedEventHandler(Click_Refresh), (sender, e) => { e.CanExecute = CurrentAddon != null && ConnectionManager.Instance.IsConnected; }));
            this.CommandBindings.Add(new System.Windows.Input.CommandBinding(AddonBuilderCommands.Exit, new System.Windows.Input.ExecutedRoutedEventHandler(Click_Exit)));
            
            // Bindings in the window's XAML resolve against the window itself, which is why
            // CurrentAddon raises change notifications.
            DataContext = this;

            // The connection status display and the log bind to the connection manager singleton
            // instead of to the window.
            connectionStatus.DataContext = ConnectionManager.Instance;
            _log.DataContext = ConnectionManager.Instance;
        }

        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is subscribed.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion

        #region Event Handlers
        private void Click_New(object sender, RoutedEventArgs e)
        {
            // Like the other addon handlers here, this starts by clearing property-grid focus in
            // this window before reading or replacing the addon.
            UIHelpers.ClearPropertyGridFocus(this);

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Addon Settings|*.addonSettings";
            if (dialog.ShowDialog() == true)
            {
                // Writes the new settings file at once, with a fresh random content ID and version
                // 1.0.0.0. Cancelling the dialog leaves the current addon untouched.
                CurrentAddon = new AddonSettings(dialog.FileName)
                {
                    ID = new ContentID(Guid.NewGuid()),
                    Version = new Version(1, 0, 0, 0)
                };

                CurrentAddon.Save();
            }
        }

        private void Click_Open(object sender, RoutedEventArgs e)
        {
            UIHelpers.ClearPropertyGridFocus(this);

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Addon Settings|*.addonSettings";
            if (dialog.ShowDialog() == true)
            {
                // Replaces the current addon without consulting NeedsToSave, so changes to the
                // previous addon that were never saved are not kept.
                CurrentAddon = AddonSettings.Load(dialog.FileName);
            }
        }

        private void Click_Save(object sender, RoutedEventArgs e)
        {
            UIHelpers.ClearPropertyGridFocus(this);
            // No null check here, since the Save command's CanExecute prevents this from running
            // without an addon.
            CurrentAddon.Save();
        }

        private void Click_Export(object sender, RoutedEventArgs e)
        {
            UIHelpers.ClearPropertyGridFocus(this);
            
            // Validation runs before the file dialog opens. A name that is null, empty or
            // whitespace-only, or a missing or empty content list, shows a message and ends the
            // export.
            if (string.IsNullOrEmpty(CurrentAddon.Name) || string.IsNullOrWhiteSpace(CurrentAddon.Name))
            {
                MessageBox.Show("You must enter a valid name for the addon before exporting.");
                return;
            }

            if (CurrentAddon.SourceContent == null || CurrentAddon.SourceContent.Count == 0)
            {
                MessageBox.Show("You must add at least one content file before exporting.");
                return;
            }

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Flight Addon|*.flightAddon";
            if (dialog.ShowDialog() == true)
            {
                CurrentAddon.Export(dialog.FileName);
            }
        }


        private void Window_Closing(object sender, CancelEventArgs e)
        {
            UIHelpers.ClearPropertyGridFocus(this);
            // Closing goes ahead unless an addon exists, reports NeedsToSave, and the user answers
            // No. Setting Cancel keeps the window open.
            if ((CurrentAddon != null) && CurrentAddon.NeedsToSave)
            {
                if (MessageBoxResult.No == MessageBox.Show("There are unsaved changes.  If you continue you will lose your changes.  Would you like to continue?", "Unsaved Changes", MessageBoxButton.YesNo, MessageBoxImage.Exclamation))
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        private void Click_Exit(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Click_AddItem(object sender, RoutedEventArgs e)
        {
            WizardWindow window = new WizardWindow();
            window.Navigate(new Intro(CurrentAddon));
            window.ShowDialog();
            // Runs after the modal wizard closes and selects the last entry of the list. With an
            // empty list this sets SelectedIndex to -1, which clears the selection.
            IncludedProjectsList.SelectedIndex = IncludedProjectsList.Items.Count - 1;
        }

        private void Click_Refresh(object sender, RoutedEventArgs e)
        {
            PreviewService.Instance.Preview(currentAddon);
        }

        private void IncludedProject_KeyUp(object sender, KeyEventArgs e)
        {
            // Delete removes an entry only when the selected index lies inside the list, so
            // pressing it with no selection (index -1) does nothing. The list index is used
            // directly as the position in SourceContent.
            if ((e.Key ==  Key.Delete) && (IncludedProjectsList.SelectedIndex >= 0) && (IncludedProjectsList.SelectedIndex < IncludedProjectsList.Items.Count))
            {
                CurrentAddon.SourceContent.RemoveAt(IncludedProjectsList.SelectedIndex);
            }
        }
        
        private void Click_About(object sender, RoutedEventArgs e)
        {
            // The string passed in becomes the first line of the About dialog's message.
            About dlg = new About("Flight Addon Builder Beta");
            dlg.ShowDialog();
        }
        #endregion
    }
}
