using System;
namespace AlneRa
{
    /// <summary>
    /// Interface for all asset creation.
    /// </summary>
    public interface IAssetFactory
    {
        /// <summary>
        /// Query this factory to create an asset.
        /// </summary>
        /// <param name="id">The ID of the asset to create.</param>
        /// <param name="action">The action to perform once the asset has been loaded.</param>
        void Create(Guid id, Action<IAsset> action);
    }
}
