/*
 * Holds a mission as a property tree inherited from GenericSimpropAsset. Its dependencies are
 * every Guid property in that tree that the asset locator can resolve.
 */
namespace AlneRa
{
    using System;
    using System.Collections.Generic;

    using AlneRa.SimProp;

    [AssetType("CAEC7915-544F-4A0C-A847-E4C1E7A69A2D")]
    public class MissionAsset : GenericSimpropAsset
    {
        internal MissionAsset(Guid id)
            : base(id)
        {
        }

        public MissionAsset(AssetMetadata meta)
            : base(meta)
        {
        }

        /// <summary>
        /// Rebuilt on every read by walking the whole tree, and the HashSet collapses repeated
        /// Guids.
        /// </summary>
        public override IEnumerable<Guid> DirectDependencies
        {
            get
            {
                ISet<Guid> dependencies = new HashSet<Guid>();

                this.GetDependencies(propertySet, ref dependencies);

                return dependencies;
            }
        }

        /// <summary>
        /// Depth-first walk: a set's own Guid-typed properties are checked against the locator,
        /// then each child set is visited. Guids the locator does not know are skipped.
        /// </summary>
        private void GetDependencies(PropertySet set, ref ISet<Guid> dependencies)
        {
            foreach (var prop in set.ChildProperties)
            {
                if (prop.Type == SimProp.Type.Guid && AssetLocator.Instance.GetAssetMetadata(prop.Guid) != null)
                {
                    dependencies.Add(prop.Guid);
                }
            }

            foreach (var child in set.ChildSets)
            {
                this.GetDependencies(child, ref dependencies);
            }
        }
    }
}
