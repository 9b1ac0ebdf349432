/*
 * Shows the pending aerocaches from LiveService as view models and reloads them after the add
 * dialog closes. The list is replaced whole each time, and the setter's PropertyChanged is what
 * makes the bound view pick up the new list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AlneRa
{
    /// <summary>
    /// Interaction logic for AerocacheEditorWindow.xaml
    /// </summary>
    public partial class AerocacheEditorWindow : Window, INotifyPropertyChanged
    {

        private List<AerocacheVM> pendingAerocaches;
        /// <summary>
        /// A plain List gives no per-item notifications, so changes must come through reassigning
        /// this property.
        /// </summary>
        public List<AerocacheVM> PendingAerocaches { 
            get => pendingAerocaches;
            private set
            {
                pendingAerocaches = value;
                NotifyPropertyChanged();
            }
        }

        public bool IsPublishingAllowed => false;

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string caller = null)
        { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller)); }
        public AerocacheEditorWindow()
        {
            DataContext = this;

            PendingAerocaches = LiveService.Instance.GetPendingAerocaches().Select(x => new AerocacheVM(x)).ToList();

            InitializeComponent();
        }

        private void AddAerocache_Click(object sender, RoutedEventArgs e)
        {
            var window = new AddAerocacheWindow();
            window.Owner = this;
            window.ShowDialog();

            // ShowDialog blocks until the dialog closes, so this reload runs after any add, and on
            // Cancel too.
            PendingAerocaches = LiveService.Instance.GetPendingAerocaches().Select(x => new AerocacheVM(x)).ToList();
        }

        private void PublishAerocache_Click(object sender, RoutedEventArgs e)
        {

        }

        private void DeleteAerocache_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
