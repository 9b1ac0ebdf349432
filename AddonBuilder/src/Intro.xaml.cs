using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AlneRa
{
    /// <summary>
    /// The wizard's first page: the livery the new one is made from.
    /// </summary>
    public partial class Intro : Page
    {
        AddonSettings settings;

        public Intro(AddonSettings settings)
        {
            InitializeComponent();

            this.settings = settings;
            // The liveries are sorted by virtual path once, here, and ToList fixes that order for
            // the list.
            liveryList.ItemsSource = AssetLocator.Instance.GetAssetMetadatasByType(Asset.ToGuid(Asset.Type.Livery)).OrderBy(x => x.VirtualPath).ToList();
        }

        private void buttonNext_Click(object sender, RoutedEventArgs e)
        {
            // With no selection the cast below would give the next page a null livery, so the
            // wizard stays on this page.
            if (liveryList.SelectedItem == null)
            {
                MessageBox.Show("You must choose a livery before continuing.");
                return;
            }

            var data = new NewLiveryData();
            data.addonSettings = settings;
            data.selectedLiveryAssetMetadata = (IAssetMetadata)liveryList.SelectedItem;
            this.NavigationService.Navigate(new AssetSelect(data));
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            ((Window)this.Parent).Close();
        }
    }
}
