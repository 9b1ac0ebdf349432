/*
 * Main editor window for .addonSettings files. It holds the current AddonSettingsVM and a
 * ten-entry recent-file list that is persisted in user settings. New, Open, a recent-file entry or
 * a single command-line argument each create the view model, move the path to the front of the
 * recent list and start an asynchronous refresh of its source content. Command bindings route menu
 * and key commands to the handlers, and their CanExecute checks need a loaded addon and, for
 * simulator actions, a live ConnectionManager connection. Closing asks before unsaved changes are
 * lost and stores the window bounds.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading;
using System.IO;
using System.Collections.ObjectModel;

using AlneRa.SimProp;

namespace AlneRa
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, INotifyPropertyChanged
    {

        /// <summary>
        /// Most recent first, at most ten entries; mirrored into
        /// Properties.Settings.Default.RecentFiles by AddToRecentFiles.
        /// </summary>
        public ObservableCollection<string> RecentFiles
        {
            get;
            private set;
        }

        private AddonSettingsVM currentAddon;
        public AddonSettingsVM CurrentAddon
        {
            get { return currentAddon; }
            set 
            { 
                currentAddon = value;
                NotifyPropertyChanged("CurrentAddon");
            }
        }

        public MainWindow()
        {
            // On the first run after the settings version changes, Upgrade copies over the
            // previous version's values; the flag is then cleared and saved so this happens once.
            if (Properties.Settings.Default.UpgradeRequired)
            {
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.UpgradeRequired = false;
                Properties.Settings.Default.Save();
            }

            InitializeComponent();

            if (Properties.Settings.Default.RecentFiles == null)
            {
                RecentFiles = new ObservableCollection<string>();
            }
            else
            {
                RecentFiles = new ObservableCollection<string>(Properties.Settings.Default.RecentFiles.Cast<string>());
            }

            var config = Configurator.Instance;

            // Touches AssetLocator.Instance on a thread-pool thread so it is constructed in the
            // background instead of delaying the window.
            ThreadPool.QueueUserWorkItem(state =>
            {
                var instance = AssetLocator.Instance;
            });

            var args = Environment.GetCommandLineArgs();
            // args[0] is the program path, so Length == 2 means exactly one argument, which opens
            // only an existing file with the .addonSettings extension (case-insensitive).
            if (args.Length == 2 && File.Exists(args[1]) && Path.GetExtension(args[1]).Equals(".addonSettings", StringComparison.OrdinalIgnoreCase))
            {
                CurrentAddon = new AddonSettingsVM(AddonSettings.Load(args[1]));
            }
            
            CommandBindings.Add(new CommandBinding(ApplicationCommands.New, Click_New));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Open, Click_Open));
            // Save and Export are disabled until an addon is loaded.
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Save, Click_Save, (sender, e) => { e.CanExecute = CurrentAddon != null; }));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Help, Click_About));
            CommandBindings.Add(new CommandBinding(AppCommands.Export, Click_Export, (sender, e) => { e.CanExecute = CurrentAddon != null; }));
            CommandBindings.Add(new CommandBinding(AppCommands.Refresh, Click_Refresh, (sender, e) => { e.CanExecute = CurrentAddon != null && ConnectionManager.Instance.IsConnected; }));
            CommandBindings.Add(new CommandBinding(AppCommands.Exit, Click_Exit));
            // Any exception thrown while checking disables the command instead of escaping from
            // the CanExecute query.
            CommandBindings.Add(new CommandBinding(AppCommands.LoadMission, Click_LoadMission, (sender, e) => { try { e.CanExecute = IncludedProjectsList.SelectedItem is MissionAsset && ConnectionManager.Instance.IsConnected; } catch { e.CanExecute = false; } }));
            CommandBindings.Add(new CommandBinding(AppCommands.CloseMission, Click_CloseMission, (sender, e) => { try { e.CanExecute = ConnectionManager.Instance.IsConnected && ConnectionManager.Instance.GameMode != GameMode.Playing; } catch { e.CanExecute = false; } }));

            // The window binds to its own RecentFiles and CurrentAddon, while the status display
            // and log bind to the connection manager.
            this.DataContext = this;
            connectionStatus.DataContext = ConnectionManager.Instance;
            _log.DataContext = ConnectionManager.Instance;
        }

        public new event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Creates a new addon in a folder the user picks; the folder must hold no files, including
        /// any in subfolders.
        /// </summary>
        private void Click_New(object sender, RoutedEventArgs e)
        {
            UIHelpers.ClearPropertyGridFocus(this);

            var dialog = new System.Windows.Forms.FolderBrowserDialog();
            dialog.SelectedPath = Properties.Settings.Default.LastAddonSettingsPath;

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (Directory.GetFiles(dialog.SelectedPath, "*", SearchOption.AllDirectories).Length > 0)
                {
                    MessageBox.Show("New addons must be located in an empty directory.", "Invalid directory", MessageBoxButton.OK);
                    return;
                }

                // Not saved here; AddToRecentFiles below calls Settings.Save, which persists this
                // value as well.
                Properties.Settings.Default.LastAddonSettingsPath = dialog.SelectedPath;

                // The folder's name, dots and all: C:\Addons\My.Plane gives the file
                // C:\Addons\My.Plane\My.Plane.addonSettings.
                var dirName = Path.GetFileName(dialog.SelectedPath);
                var path = Path.Combine(dialog.SelectedPath, dirName + ".addonSettings");
                var settings = new AddonSettings(path);
                // Defaults: name taken from the folder, a fresh random ID and version 1.0.0.0.
                settings.Name = dirName;
                settings.ID = new ContentID(Guid.NewGuid());
                settings.Version = new Version(1, 0, 0, 0);
                CurrentAddon = new AddonSettingsVM(settings);
                // Written to disk right away, so the file exists before its path goes into the
                // recent list.
                CurrentAddon.Save();

                AddToRecentFiles(path);

                CurrentAddon.RefreshSourceContentAsync();
            }
        }

        /// <summary>
        /// Moves the path to the front without duplicating it, trims to ten and rewrites the stored
        /// collection. Example: [A, B, C] with B opened becomes [B, A, C]. Matching is exact string
        /// equality, so paths differing only in letter case count as different entries.
        /// </summary>
        private void AddToRecentFiles(string path)
        {
            RecentFiles.Remove(path);
            RecentFiles.Insert(0, path);
            while (RecentFiles.Count > 10)   // keep 10 most recent
            {
                RecentFiles.RemoveAt(RecentFiles.Count - 1);
            }
            Properties.Settings.Default.RecentFiles = new System.Collections.Specialized.StringCollection();
            foreach (var f in RecentFiles)
            {
                Properties.Settings.Default.RecentFiles.Add(f);
            }
            Properties.Settings.Default.Save();
        }

        private void Click_Open(object sender, RoutedEventArgs e)
        {
            UIHelpers.ClearPropertyGridFocus(this);

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Addon Settings|*.addonSettings";
            dialog.InitialDirectory = Properties.Settings.Default.LastAddonSettingsPath;
            if (dialog.ShowDialog() == true)
            {
                Properties.Settings.Default.LastAddonSettingsPath = System.IO.Path.GetDirectoryName(dialog.FileName);
                Properties.Settings.Default.Save();

                CurrentAddon = new AddonSettingsVM(AddonSettings.Load(dialog.FileName));

                AddToRecentFiles(dialog.FileName);

                CurrentAddon.RefreshSourceContentAsync();
            }
        }

        private void Click_Save(object sender, RoutedEventArgs e)
        {
            UIHelpers.ClearPropertyGridFocus(this);

            CurrentAddon.Save();
        }

        private void Click_Export(object sender, RoutedEventArgs e)
        {
            UIHelpers.ClearPropertyGridFocus(this);

            // Export requires a non-blank name and at least one source content item.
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
            // Starts in the global last export folder, but prefers this addon's own last export
            // folder while it still exists.
            dialog.InitialDirectory = Properties.Settings.Default.LastExportPath;

            if (!string.IsNullOrEmpty(CurrentAddon.LastExportedPath))
            {
                var lastPath = Path.GetDirectoryName(CurrentAddon.LastExportedPath);
                if (Directory.Exists(lastPath))
                {
                    dialog.InitialDirectory = lastPath;
                }
            }

            if (dialog.ShowDialog() == true)
            {
                Properties.Settings.Default.LastExportPath = System.IO.Path.GetDirectoryName(dialog.FileName);
                Properties.Settings.Default.Save();

                // The Export dialog does the export for the chosen file.
                var export = new Export(CurrentAddon.BaseSettings, dialog.FileName);
                export.ShowDialog();
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            UIHelpers.ClearPropertyGridFocus(this);

            // Answering No cancels the close and keeps the window open.
            if (CurrentAddon != null && CurrentAddon.NeedsToSave)
            {
                if (MessageBoxResult.No == MessageBox.Show("There are unsaved changes.  If you continue you will lose your changes.  Would you like to continue?", "Unsaved Changes", MessageBoxButton.YesNo, MessageBoxImage.Warning))
                {
                    e.Cancel = true;
                    return;
                }
            }

            var state = this.WindowState;
            // The state is read before Hide.
            this.Hide();

            // A minimized window is stored as Normal, so the next start is not minimized.
            if (state == WindowState.Minimized)
                Properties.Settings.Default.WindowState = WindowState.Normal;

            // RestoreBounds gives the normal-state bounds when the window is maximized or
            // minimized; in the Normal state these four settings are not written here.
            if (state != WindowState.Normal)
            {
                Properties.Settings.Default.WindowTop = this.RestoreBounds.Top;
                Properties.Settings.Default.WindowLeft = this.RestoreBounds.Left;
                Properties.Settings.Default.WindowHeight = this.RestoreBounds.Height;
                Properties.Settings.Default.WindowWidth = this.RestoreBounds.Width;
            }

            Properties.Settings.Default.Save();
        }

        private void Click_Exit(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Click_RefreshSourceContent(object sender, RoutedEventArgs e)
        {
            CurrentAddon.RefreshSourceContentAsync();
        }

        /// <summary>
        /// Opens the add-item wizard at its Intro page as a modal dialog, then refreshes source
        /// content however the wizard was closed.
        /// </summary>
        private void Click_AddItem(object sender, RoutedEventArgs e)
        {
            var wiz = new WizardWindow();
            wiz.Navigate(new Intro(CurrentAddon.BaseSettings));
            wiz.ShowDialog();

            CurrentAddon.RefreshSourceContentAsync();
        }

        private async void Click_Refresh(object sender, RoutedEventArgs e)
        {
            var service = await PreviewService.GetInstanceAsync();
            // Sends the current addon's settings to the preview service; the command runs only
            // while connected.
            await service.PreviewAsync(currentAddon.BaseSettings);
        }

        private async void Click_LoadMission(object sender, RoutedEventArgs e)
        {
            MissionAsset selectedMission = (MissionAsset)IncludedProjectsList.SelectedItem;
            var manager = await ConnectionManager.GetInstanceAsync();
            // The selected mission's property set is serialized to XML and sent to load it.
            await manager.LoadMissionXmlAsync(selectedMission.PropertySet.ToXML());
        }

        private async void Click_CloseMission(object sender, RoutedEventArgs e)
        {
            var manager = await ConnectionManager.GetInstanceAsync();
            // A mission is closed by switching to the Playing game mode (out of a mission).
            // CanExecute disables this while already in Playing.
            await manager.SetCurrentGameModeAsync(GameMode.Playing);
        }

        private void Click_About(object sender, RoutedEventArgs e)
        {
            var dlg = new AlneRa.About("Flight Addon Builder");
            dlg.ShowDialog();
        }

        private void Click_OpenRecentFile(object sender, RoutedEventArgs e)
        {
            // The clicked menu item's header holds the file path; a path that no longer exists is
            // silently ignored and stays in the list.
            var file = ((MenuItem)e.OriginalSource).Header as string;
            if (file != null && File.Exists(file))
            {
                CurrentAddon = new AddonSettingsVM(AddonSettings.Load(file));

                AddToRecentFiles(file);

                CurrentAddon.RefreshSourceContentAsync();
            }
        }

        /// <summary>
        /// Expand categories by default.
        /// </summary>
        private void _contentPropertyGrid_SelectedObjectChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var grid = sender as Xceed.Wpf.Toolkit.PropertyGrid.PropertyGrid;
            // Only the grid's top-level property items are expanded.
            foreach (Xceed.Wpf.Toolkit.PropertyGrid.PropertyItem item in grid.Properties)
            {
                if (item.IsExpandable) item.IsExpanded = true;
            }
        }

        private void _contentPropertyGrid_PreparePropertyItem(object sender, Xceed.Wpf.Toolkit.PropertyGrid.PropertyItemEventArgs e)
        {
            var arEditor = new AssetReferenceEditor(sender as Xceed.Wpf.Toolkit.PropertyGrid.PropertyGrid);
            var item = e.PropertyItem as Xceed.Wpf.Toolkit.PropertyGrid.PropertyItem;
            // Guid properties other than ID and Type are treated as asset references and get the
            // asset reference editor.
            if (item.DisplayName != "ID" && item.DisplayName != "Type" && item.PropertyType == typeof(Guid))
            {
                e.PropertyItem.Editor = arEditor.ResolveEditor(item);
            }
            if (item.PropertyType == typeof(PropertySet))
            {
                // Nested PropertySet values can be expanded in the grid.
                item.IsExpandable = true;
            }
        }
    }
}
