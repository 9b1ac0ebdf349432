using System;
using System.Windows;

namespace AlneRa
{
    /// <summary>
    /// The wizard's last page: the new livery's name and texture format; Finish writes the livery
    /// into the add-on's folder and closes the wizard.
    /// </summary>
    public partial class LiveryDetails : System.Windows.Navigation.PageFunction<Data>
    {
        NewLiveryData data;
        NewContentSettings settings = new NewContentSettings();

        public LiveryDetails(NewLiveryData data)
        {
            InitializeComponent();

            this.data = data;
            // The texture format chosen last time is kept in the user's settings.
            DataContext = settings;
        }

        private async void buttonFinish_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(variationName.Text))
            {
                MessageBox.Show("You must enter a name for the new livery.");
                return;
            }

            settings.Save();
            data.variationName = variationName.Text;
            data.outputTextureFormat = settings.OutputTextureFormat;

            buttonCancel.IsEnabled = buttonPrevious.IsEnabled = buttonFinish.IsEnabled = false;
            try
            {
                await data.CreateLiveryAsync(progress => Dispatcher.Invoke(() => progressBar.Value = progress));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "New livery failed", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            ((Window)this.Parent).Close();
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            ((Window)this.Parent).Close();
        }

        private void buttonPrevious_Click(object sender, RoutedEventArgs e)
        {
            OnReturn(null);
        }
    }
}
