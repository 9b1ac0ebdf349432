using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace AlneRa
{
    /// <summary>
    /// Exports the add-on to a .flightAddon file as soon as it is shown, with the export's
    /// progress, and closes when it is done.
    /// </summary>
    public partial class Export : Window
    {
        AddonSettings settings;
        string path;

        public Export(AddonSettings settings, string path)
        {
            InitializeComponent();

            this.settings = settings;
            this.path = path;
            Owner = Application.Current.MainWindow;
            message.Text = "Exporting " + settings.Name + " to " + path;
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var progress = new Progress<double>(value => progressBar.Value = value);
            try
            {
                await Task.Run(() => settings.Export(path, progress, CancellationToken.None));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Export failed", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            Close();
        }
    }
}
