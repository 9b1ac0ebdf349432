using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Xceed.Wpf.Toolkit.PropertyGrid;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;

namespace AlneRa
{
    /// <summary>
    /// Edits a Guid property that refers to an asset: a list of the known assets by virtual path,
    /// whose choice writes the asset's ID.
    /// </summary>
    public class AssetReferenceEditor : ITypeEditor
    {
        private readonly PropertyGrid grid;

        public AssetReferenceEditor(PropertyGrid grid)
        {
            this.grid = grid;
        }

        public FrameworkElement ResolveEditor(PropertyItem propertyItem)
        {
            var box = new ComboBox();
            box.ItemsSource = AssetLocator.Instance.FindAssetMetadatas("").OrderBy(x => x.VirtualPath).ToList();
            box.DisplayMemberPath = "VirtualPath";
            box.SelectedValuePath = "ID";
            box.IsEnabled = !grid.IsReadOnly;
            box.SetBinding(ComboBox.SelectedValueProperty, new Binding("Value") { Source = propertyItem, Mode = BindingMode.TwoWay });
            return box;
        }
    }
}
