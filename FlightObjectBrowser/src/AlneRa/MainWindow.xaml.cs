/*
 * Hides the main window, shows an ObjectBrowserDialog modally, then closes the window once the
 * dialog ends.
 */
using AlneRa.Controls;
using System.Windows;
using System.Windows.Controls;

namespace AlneRa
{
    public partial class MainWindow : Window
    {
        private ObjectBrowserDialog dialog;
        public MainWindow()
        {
            InitializeComponent();
            Visibility = Visibility.Hidden;

            dialog = new ObjectBrowserDialog();
            // ShowDialog blocks until the dialog closes, so Close waits for it.
            dialog.ShowDialog();

            Close();
        }
    }
}
