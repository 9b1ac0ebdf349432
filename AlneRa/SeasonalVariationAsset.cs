/*
 * Picks the referenced asset Guid for a given season from the Seasonalization entries in the
 * inherited property tree, falling back to a default entry when none matches.
 */
namespace AlneRa
{
    using System;

    using AlneRa.SimProp;

    [AssetType("4C4F5F62-A978-483E-9957-6604D12107A5")]
    public class SeasonalVariationAsset : GenericSimpropAsset
    {
        internal SeasonalVariationAsset(Guid id)
            : base(id)
        {
        }

        public SeasonalVariationAsset(AssetMetadata meta)
            : base(meta)
        {
        }

        /// <summary>
        /// Scans every SeasonDescription entry, and a later match overwrites an earlier one.
        /// Example: entries {Season 2 → A, no Season → B}; season 2 returns A, season 3 returns B,
        /// and null returns B. With no usable entry the result is Guid.Empty.
        /// </summary>
        public Guid GetAssetForSeason(Season? season)
        {
            var correctGuid = Guid.Empty;
            var defaultGuid = Guid.Empty;

            foreach (var desc in propertySet.GetChildSets(@"MaterialVariationGroups\Seasonalization\SeasonDescription"))
            {
                var prop = desc.GetChildProperty("Season");

                // An entry without a Season property, or with Season value 6, counts as the
                // default whatever season was asked for.
                if (prop == null || prop.Int[0] == 6)
                {
                    defaultGuid = desc.GetChildProperty(@"ReferenceEntry\TargetGuid").Guid;
                    continue;
                }

                // The null check comes first because casting a null Season? to int would throw.
                if (season != null && prop.Int[0] == (int)season)
                {
                    correctGuid = desc.GetChildProperty(@"ReferenceEntry\TargetGuid").Guid;
                    continue;
                }
            }

            // A matched entry whose TargetGuid is Guid.Empty is treated as no match, so the
            // default is returned instead.
            return correctGuid != Guid.Empty ? correctGuid : defaultGuid;
        }
    }
}
