namespace AlneRa
{
    /// <summary>
    /// Concrete node type; the generic base needs a type argument that derives from itself and has
    /// a parameterless constructor.
    /// </summary>
    public class AssetDependencyTreeNode : TAssetDependencyTreeNode<AssetDependencyTreeNode>
    {
        public AssetDependencyTreeNode() : base() { } // this is here to fix a dependency ref issue with the UI
    }
}
