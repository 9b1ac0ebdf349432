/*
 * Lets the user fill a MessageOfTheDay in a property grid and submit it to LiveService. The nested
 * class's setters check each value as it is entered. Click_Add closes the window only when the
 * service call returns; otherwise the error text is shown and editing can go on.
 */
using System;
using System.Windows;

namespace AlneRa
{
    /// <summary>
    /// Interaction logic for AddMessageOfTheDay.xaml
    /// </summary>
    public partial class AddMessageOfTheDay : Window
    {
        public enum Priority
        {
            FIRST,
            SECOND,
            THIRD
        }

        public class MessageOfTheDay
        {
            private string title;
            private string message;
            private string linkURL;

            public string Title
            {
                get => title;
                set
                {
                    // Title allows at most 255 characters; a null value throws from the Length
                    // check before the limit is tested.
                    if (value.Length >= 256)
                    {
                        throw new Exception("Title must be less than 256 characters");
                    }
                    title = value;
                }
            }
            public string Message
            {
                get => message;
                set
                {
                    // At most 1023 characters are allowed, and a null value also throws here.
                    if (value.Length >= 1024)
                    {
                        throw new Exception("Message must be less than 1024 characters");
                    }
                    message = value;
                }
            }
            public string LinkURL
            {
                get => linkURL;
                set
                {
                    // Only absolute, well-formed URIs pass, so a relative path such as /news
                    // fails. IsWellFormedUriString returns false for null, so null gets the same
                    // exception.
                    if (!System.Uri.IsWellFormedUriString(value, UriKind.Absolute))
                    {
                        throw new Exception("Invalid URL");
                    }
                    linkURL = value;
                }
            }
            [System.ComponentModel.Editor(typeof(FilePathEditor), typeof(FilePathEditor))]
            public string PicturePath { get; set; }
            public AddMessageOfTheDay.Priority Priority { get; set; }
            /// <summary>
            /// Hidden from the property grid, so the constructor's 0 is what is sent unless code
            /// sets another value.
            /// </summary>
            [System.ComponentModel.Browsable(false)]
            public ulong OfferId { get; set; }
        }

        public MessageOfTheDay MOTD { get; set; }

        public AddMessageOfTheDay()
        {
            InitializeComponent();
            MOTD = new MessageOfTheDay() { OfferId = 0 };
            // MOTD is assigned before the grid's DataContext because MOTD raises no change
            // notification.
            _propertyGrid.DataContext = this;
        }

        private void Click_Add(object sender, RoutedEventArgs e)
        {
            try
            {
                // Priority is sent as its index: FIRST 0, SECOND 1, THIRD 2.
                LiveService.Instance.AddMessageOfTheDay(MOTD.Title, MOTD.Message, MOTD.LinkURL, MOTD.PicturePath, (byte)MOTD.Priority, MOTD.OfferId);
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error adding Message of the Day", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
    }
}
