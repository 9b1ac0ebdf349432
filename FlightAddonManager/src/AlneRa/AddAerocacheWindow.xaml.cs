/*
 * Collects a new aerocache's fields through the bound AerocacheVM and, on OK, sends them to
 * LiveService as a pending aerocache. The window closes only if that call returns; any exception
 * is shown in a message box and the window stays open so the values can be corrected.
 */
using System;
using System.Windows;

namespace AlneRa
{
    /// <summary>
    /// Interaction logic for AddAerocacheWindow.xaml
    /// </summary>
    public partial class AddAerocacheWindow : Window
    {
        public AerocacheVM Aerocache { get; set; }

        public AddAerocacheWindow()
        {
            // Aerocache raises no change notification, so it is created before InitializeComponent
            // builds the bindings against this window.
            DataContext = this;

            Aerocache = new AerocacheVM();

            InitializeComponent();
        }

        private void OK_Click(object sender, RoutedEventArgs args)
        {
            try
            {
                // A fresh Guid is made on each click, the start time is the local current time and
                // the end time is fixed. Difficulty is sent as its enum index, OneStar 0 through
                // FiveStars 4.
                LiveService.Instance.AddPendingAerocache(
                    Guid.NewGuid(),
                    Aerocache.Name,
                    Aerocache.Hint,
                    Aerocache.PreviewImagePath,
                    Aerocache.ThumbnailImagePath,
                    (byte)Aerocache.Difficulty,
                    System.DateTime.Now,
                    new DateTime(9999, 12, 31, 15, 59, 59),
                    Aerocache.Latitude,
                    Aerocache.Longitude,
                    Aerocache.Altitude,
                    Aerocache.AltIsAGL,
                    Aerocache.Pitch,
                    Aerocache.Bank,
                    Aerocache.Heading,
                    Aerocache.SearchKeyword,
                    Aerocache.POIDistance,
                    Aerocache.ActivationDistance,
                    Aerocache.NearestAirport,
                    Aerocache.AssociatedContentId,
                    Aerocache.XPGranted
                    );

                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error creating Aerocache", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
