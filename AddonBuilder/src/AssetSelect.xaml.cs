/*
 * Runs a wizard page where the user picks which assets go into a new livery, based on the
 * dependency tree of the chosen livery asset. The constructor preselects every asset in the
 * livery's folder, then builds the tree in the background; the callback stores the root and adds
 * the checkbox tree view on the UI thread. Checkbox changes cascade through IsSelectedChanged.
 * Next walks the whole node tree to rebuild the selected ID set and passes the shared data to
 * LiveryDetails; Previous returns null to the calling page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace AlneRa
{
    public partial class AssetSelect : System.Windows.Navigation.PageFunction<Data>
    {
        NewLiveryData data;
        SelectableAssetDependencyTreeNode root;

        public AssetSelect(Data data)
        {
            // Keeps this instance in the navigation journal, so the built tree and its check
            // states are still there when navigation comes back to this page.
            this.KeepAlive = true;

            InitializeComponent();

            this.data = (NewLiveryData)data;

            var assetsInFolder = AssetLocator.Instance.FindAssetMetadatas(Path.GetDirectoryName(this.data.selectedLiveryAssetMetadata.VirtualPath));
            // Preselects every asset found in the same folder as the livery; BuildTreeForAsset
            // receives this set, and Next later clears and refills it from the node states.
            this.data.selectedAssetIDs = new HashSet<Guid>(assetsInFolder.Select(x => x.ID));

            SelectableAssetDependencyTreeNode.BuildTreeForAsset(this.data.selectedLiveryAssetMetadata.ID, this.data.selectedAssetIDs, node =>
            {
                // root stays null until this callback runs; buttonNext_Click relies on that to
                // tell whether loading has finished.
                root = node;
                // Tree view items may only be created and added on the UI thread, so the work is
                // marshalled through the Dispatcher.
                this.Dispatcher.Invoke(() =>
                {
                    treeView1.Items.Add(PopulateAssetTreeViewItem(node));
                });
            });
        }

        /// <summary>
        /// Reacts to any property change on a node: a checked node checks all its parents, and an
        /// unchecked node unchecks all its dependencies. Setting those nodes raises their own
        /// PropertyChanged, so where they also carry this handler the change spreads up or down the
        /// tree.
        /// </summary>
        void IsSelectedChanged(object sender, PropertyChangedEventArgs e)
        {
            var senderNode = (SelectableAssetDependencyTreeNode)sender;
            if (senderNode.IsSelected)
            {
                foreach (var parent in senderNode.Parents)
                {
                    parent.IsSelected = true;
                }
            }
            else
            {
                foreach (var dep in senderNode.Dependencies)
                {
                    dep.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Builds the TreeViewItem for a node and, recursively, its dependencies. It returns null
        /// for nodes whose type is not aircraft, livery, manifest or texture, and such nodes are
        /// left out together with everything beneath them.
        /// </summary>
        private TreeViewItem PopulateAssetTreeViewItem(SelectableAssetDependencyTreeNode node)
        {
            // Skip invalid assets
            if (!(new Guid[] { Asset.ToGuid(Asset.Type.Aircraft), Asset.ToGuid(Asset.Type.Livery), Asset.ToGuid(Asset.Type.Manifest), Asset.ToGuid(Asset.Type.Texture) }.Contains(node.AssetMetadata.Type)))
            {
                return null;
            }

            var item = new TreeViewItem();

            var panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal;
            panel.DataContext = node;

            var checkBox = new CheckBox();
            checkBox.VerticalAlignment = VerticalAlignment.Center;
            var checkBoxBinding = new Binding("IsSelected");
            checkBoxBinding.Source = node;
            checkBox.SetBinding(CheckBox.IsCheckedProperty, checkBoxBinding);
            // Subscribes the cascade handler for every node that gets a visible item.
            node.PropertyChanged += IsSelectedChanged;
            panel.Children.Add(checkBox);

            if (node.AssetMetadata.Type == Asset.ToGuid(Asset.Type.Texture))
            {
                var button = new Button();
                var img = new Image();
                // The thumbnail loads asynchronously; the button appears at once and the image
                // fills in once the texture's image source arrives.
                AssetManager.Instance.GetAsset<TextureAsset>(node.AssetMetadata.ID, asset =>
                {
                    asset.GetImageSource(source =>
                    {
                        this.Dispatcher.Invoke(() =>
                        {
                            img.Source = source;
                        });
                    });
                });
                img.Width = 50;
                img.Height = 50;
                button.Content = img;
                button.Margin = new Thickness(5, 0, 0, 0);
                button.Click += buttonImage_Click;
                panel.Children.Add(button);
            }

            var name = new TextBlock();
            name.Margin = new Thickness(5, 0, 0, 0);
            // Label is the file name plus the type's display name, found by the type ID's position
            // in Asset.TypeIDs, e.g. "wing.png (Texture)".
            name.Text = Path.GetFileName(node.AssetMetadata.VirtualPath) + " (" + Asset.TypeNames[Asset.TypeIDs.ToList().FindIndex(x => x == node.AssetMetadata.Type)] + ")";
            name.VerticalAlignment = VerticalAlignment.Center;
            panel.Children.Add(name);

            item.Header = panel;

            foreach (var dep in node.Dependencies)
            {
                var childItem = PopulateAssetTreeViewItem(dep);
                if (childItem != null)
                {
                    // Expands a parent when any direct child that is shown is checked, so that
                    // preselected items are visible.
                    if (dep.IsSelected) item.IsExpanded = true;
                    item.Items.Add(childItem);
                }
            }

            return item;
        }

        /// <summary>
        /// Depth-first walk that adds every checked node's ID, continuing into unchecked nodes too.
        /// It follows node.Dependencies rather than the tree view, so it also collects checked
        /// nodes of types hidden from the view; the HashSet removes nodes reached by more than one
        /// path.
        /// </summary>
        private void GetSelectedAssetSet(SelectableAssetDependencyTreeNode node, ref HashSet<Guid> set)
        {
            if (node.IsSelected)
            {
                set.Add(node.AssetMetadata.ID);
            }

            foreach (var dep in node.Dependencies)
            {
                GetSelectedAssetSet(dep, ref set);
            }
        }

        private void buttonNext_Click(object sender, RoutedEventArgs e)
        {
            // Before the tree callback has run there is nothing to read selections from.
            if (root == null)
            {
                MessageBox.Show("You must wait for the asset list to load before continuing.");
                return;
            }

            // The set is rebuilt from the current check states rather than added to, so assets
            // that were unchecked drop out.
            data.selectedAssetIDs.Clear();
            GetSelectedAssetSet(root, ref data.selectedAssetIDs);

            var nextPageFunction = new LiveryDetails(data);
            nextPageFunction.Return += new System.Windows.Navigation.ReturnEventHandler<AlneRa.Data>(nextPageFunction_Return);
            this.NavigationService.Navigate(nextPageFunction);
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            ((Window)this.Parent).Close();
        }

        private void buttonPrevious_Click(object sender, RoutedEventArgs e)
        {
            // Returns to the calling page function with no result.
            OnReturn(null);
        }

        private void nextPageFunction_Return(object sender, System.Windows.Navigation.ReturnEventArgs<AlneRa.Data> e)
        {
        }

        private void buttonImage_Click(object sender, RoutedEventArgs e)
        {
            Button senderButton = sender as Button;

            Window imageWindow = new Window();
            Image img = new Image();

            // Reuses the thumbnail already loaded into the clicked button; if it has not loaded
            // yet the preview window shows no image.
            img.Source = (senderButton.Content as Image).Source;

            imageWindow.Title = "Texture Preview";
            imageWindow.Content = img;

            imageWindow.ShowDialog();
        }
    }
}
