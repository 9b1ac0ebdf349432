using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace AlneRa
{
    /// <summary>
    /// Dependency-tree node that adds a bindable selection flag and links back to the nodes
    /// depending on it.
    /// </summary>
    public class SelectableAssetDependencyTreeNode : TAssetDependencyTreeNode<SelectableAssetDependencyTreeNode>, INotifyPropertyChanged
    {
        // Used for tree views that also have selectable options as well.
        // Added in another class to separate concerns for WPF Data Binding
        private bool isSelected = false;
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                // PropertyChanged is raised only on an actual change, so repeated sets don't cause
                // extra binding updates.
                if (isSelected != value)
                {
                    isSelected = value;

                    NotifyPropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>
        /// This stays null until SetParents runs, which only happens for trees reached from a
        /// non-null root.
        /// </summary>
        public List<SelectableAssetDependencyTreeNode> Parents
        {
            get;
            private set;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// This hides the base static method so callers get nodes with selection and parents
        /// already set.
        /// </summary>
        public static new void BuildTreeForAsset(Guid assetID, ISet<Guid> selectedItems, Action<SelectableAssetDependencyTreeNode> action)
        {
            // Create the tree with all of the properties set but *not selected*.
            BuildTreeForAsset(assetID, (SelectableAssetDependencyTreeNode root, NodeCollection nodes) =>
            {
                if (root != null)
                {
                    // After the root has been built we need to recursively iterate through it to set the selections and parents.
                    root.SelectNodes(selectedItems);
                    root.SetParents();
                }

                // The callback still runs when no tree was built, so it must accept a null root.
                action(root);
            });
        }

        private void SelectNodes(ISet<Guid> selectedItems)
        {
            // Assigned on every node, so nodes not in the set are explicitly deselected.
            IsSelected = selectedItems.Contains(AssetMetadata.ID);
            foreach (SelectableAssetDependencyTreeNode node in Dependencies)
            {
                node.SelectNodes(selectedItems);
            }
        }

        private void SetParents()
        {
            if (Parents == null)
            {
                Parents = new List<SelectableAssetDependencyTreeNode>();
            }
            foreach (SelectableAssetDependencyTreeNode node in Dependencies)
            {
                // Recursing first creates the child's Parents list before this node is added to
                // it.
                node.SetParents();
                node.Parents.Add(this);
            }
        }
    }
}
