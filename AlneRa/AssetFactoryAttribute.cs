using System;

namespace AlneRa
{
    /// <summary>
    /// Applied once per asset type a class can create, and AllowMultiple lets one factory class
    /// serve several IDs. The class needs a parameterless constructor and must implement
    /// IAssetFactory.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class AssetFactoryAttribute : Attribute
    {
        /// <summary>
        /// Which asset ID this factory can create.
        /// </summary>
        public Guid AssetId { get; private set; }
        /// <summary>
        /// The type of asset that will be loaded.
        /// </summary>
        public Type AssetType { get; private set; }
    
        /// <summary>
        /// Instantiate an AssetFactoryAttribute with the given ID and type.
        /// </summary>
        /// <param name="assetId">The asset ID that this factory can create.</param>
        /// <param name="assetType">The asset type that this factory produces.</param>
        public AssetFactoryAttribute(string assetId, Type assetType)
        {
            // Guid.Parse throws FormatException on a malformed string, so a bad ID surfaces when
            // the attribute is read during initialization.
            AssetId = Guid.Parse(assetId);
            AssetType = assetType;
        }
    }
}
