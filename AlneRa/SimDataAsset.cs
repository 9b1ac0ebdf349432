/*
 * Exposes a SimData asset's inherited property tree directly, with no typed properties on top of
 * it.
 */
namespace AlneRa
{
    using System;

    using AlneRa.SimProp;

    [AssetType("CBE4B7E4-A2E7-4078-B031-BA309E04417A")]
    public class SimDataAsset : GenericSimpropAsset
    {
        internal SimDataAsset(Guid id)
            : base(id)
        {
        }

        public SimDataAsset(AssetMetadata meta)
            : base(meta)
        {
        }

        #region Extras
        /// <summary>
        /// Returns the asset's own set, not a copy, so edits made through it change this asset.
        /// </summary>
        public PropertySet Properties
        {
            get
            {
                return propertySet;
            }
        }
        #endregion
    }
}
