/*
 * Presents a livery as a set of typed properties for a property grid, each read from or written to
 * a fixed backslash path in the property set inherited from GenericSimpropAsset. Getters read the
 * property at their path, and setters create it on first write. Setters also throw unless the
 * inherited bRuntimeGenerated flag is set. DirectDependencies walks the whole property tree and
 * reports every Guid property that the asset locator can resolve. SimDataReferences maps a
 * repeated group of child sets onto a dictionary and rebuilds that group in full on each
 * assignment.
 */
namespace AlneRa
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    using AlneRa.SimProp;

    using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

    [AssetType("C05A557A-371C-4946-ABF3-078EF1DB7B5E")]
    public class LiveryAsset : GenericSimpropAsset
    {
        internal LiveryAsset(Guid id)
            : base(id)
        {
        }

        /// <summary>
        /// Builds a new asset from metadata and adds a child set named "Livery.Livery" to its
        /// property set at once, before any property setter can run.
        /// </summary>
        public LiveryAsset(AssetMetadata meta)
            : base(meta)
        {
            propertySet.CreateChildSet("Livery.Livery");
        }

        /// <summary>
        /// Each read builds a new set by walking the entire property tree, so the result reflects
        /// the current values and not a cached snapshot.
        /// </summary>
        public override IEnumerable<Guid> DirectDependencies
        {
            get
            {
                // A HashSet is used so that a Guid referenced from several paths, for example the
                // same texture as both thumbnail and material input, is reported once.
                ISet<Guid> dependencies = new HashSet<Guid>();

                this.GetDependencies(propertySet, ref dependencies);

                return dependencies;
            }
        }

        /// <summary>
        /// Works depth-first, taking the direct properties of a set before recursing into each
        /// child set. A property counts only if it is Guid-typed and the locator returns metadata
        /// for its value. For example, a tree holding a known ThumbnailID and an unresolvable
        /// CameraID yields just the thumbnail Guid.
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

        /// <summary>
        /// Returns the same object as the base property but adds Browsable(false), so the property
        /// grid hides the raw tree and shows only the typed properties below.
        /// </summary>
        [Browsable(false)]
        public PropertySet PropertySet
        {
            get
            {
                return base.PropertySet;
            }
        }

        #region General
        /// <summary>
        /// The Category attribute only controls grouping in the property grid; the stored path is
        /// Livery\Title whatever the category says.
        /// </summary>
        [Category("Sim")]
        public string Title
        {
            get
            {
                return propertySet.GetChildProperty(@"Livery\Title").String;
            }
            set
            {
                // The guard runs before the tree is touched, so a rejected write leaves no
                // half-created property behind; the same check opens every setter in this class.
                if (!this.bRuntimeGenerated)
                {
                    throw new Exception("Cannot modify asset from disk");
                }

                // Find-or-create: the first assignment adds the property at this path, and later
                // assignments overwrite the same property instead of adding duplicates.
                var prop = propertySet.GetChildProperty(@"Livery\Title");

                if (prop == null)
                {
                    prop = propertySet.CreateChildProperty(@"Livery\Title");
                }

                prop.String = value;
            }
        }

        /// <summary>
        /// The getter returns a Guid, which the language converts implicitly to AssetReference; the
        /// setter relies on the reverse conversion when it stores the value.
        /// </summary>
        [Category("Sim")]
        public AssetReference<GenericSimpropAsset> SoundID
        {
            get
            {
                var prop = propertySet.GetChildProperty(@"Livery\SoundID");

                // When no SoundID has been stored yet, Guid.Empty is returned instead of reading
                // from a missing property.
                return prop != null ? prop.Guid : Guid.Empty;
            }
            set
            {
                if (!this.bRuntimeGenerated)
                {
                    throw new Exception("Cannot modify asset from disk");
                }

                var prop = propertySet.GetChildProperty(@"Livery\SoundID");

                if (prop == null)
                {
                    prop = propertySet.CreateChildProperty(@"Livery\SoundID");
                }

                prop.Guid = value;
            }
        }

        /// <summary>
        /// Reads the Guid at Livery\ControlVariationID directly, without the Guid.Empty fallback
        /// used by SoundID.
        /// </summary>
        [Category("Sim")]
        public AssetReference<GenericSimpropAsset> ControlVariationID
        {
            get
            {
                return propertySet.GetChildProperty(@"Livery\ControlVariationID").Guid;
            }
            set
            {
                if (!this.bRuntimeGenerated)
                {
                    throw new Exception("Cannot modify asset from disk");
                }

                var prop = propertySet.GetChildProperty(@"Livery\ControlVariationID");

                if (prop == null)
                {
                    prop = propertySet.CreateChildProperty(@"Livery\ControlVariationID");
                }

                prop.Guid = value;
            }
        }

        /// <summary>
        /// The type argument is ConfigAsset, unlike the neighbouring references that point to
        /// GenericSimpropAsset; the stored value is still a plain Guid.
        /// </summary>
        [Category("Sim")]
        public AssetReference<ConfigAsset> CameraID
        {
            get
            {
                var prop = propertySet.GetChildProperty(@"Livery\CameraID");

                // Falls back to Guid.Empty when the property is absent, the same as SoundID and
                // CheckListsID.
                return prop != null ? prop.Guid : Guid.Empty;
            }
            set
            {
                if (!this.bRuntimeGenerated)
                {
                    throw new Exception("Cannot modify asset from disk");
                }

                var prop = propertySet.GetChildProperty(@"Livery\CameraID");

                if (prop == null)
                {
                    prop = propertySet.CreateChildProperty(@"Livery\CameraID");
                }

                prop.Guid = value;
            }
        }

        /// <summary>
        /// Stored at Livery\CheckListsID and handled the same way as SoundID, including the
        /// Guid.Empty fallback on read.
        /// </summary>
        [Category("Sim")]
        public AssetReference<GenericSimpropAsset> CheckListsID
        {
            get
            {
                var prop = propertySet.GetChildProperty(@"Livery\CheckListsID");

                return prop != null ? prop.Guid : Guid.Empty;
            }
            set
            {
                if (!this.bRuntimeGenerated)
                {
                    throw new Exception("Cannot modify asset from disk");
                }

                var prop = propertySet.GetChildProperty(@"Livery\CheckListsID");

                if (prop == null)
                {
                    prop = propertySet.CreateChildProperty(@"Livery\CheckListsID");
                }

                prop.Guid = value;
            }
        }
        #endregion

        #region UI
        /// <summary>
        /// Properties in this region live one level deeper, under Livery\UI, so their paths differ
        /// from the Sim-category ones above.
        /// </summary>
        [Category("UI")]
        public string GroupName
        {
            get
            {
                return propertySet.GetChildProperty(@"Livery\UI\GroupName").String;
            }
            set
            {
                if (!this.bRuntimeGenerated)
                {
                    throw new Exception("Cannot modify asset from disk");
                }

                var prop = propertySet.GetChildProperty(@"Livery\UI\GroupName");

                if (prop == null)
                {
                    prop = propertySet.CreateChildProperty(@"Livery\UI\GroupName");
                }

                prop.String = value;
            }
        }

        [Category("UI")]
        public string VariationName
        {
            get
            {
                return propertySet.GetChildProperty(@"Livery\UI\VariationName").String;
            }
            set
            {
                if (!this.bRuntimeGenerated)
                {
                    throw new Exception("Cannot modify asset from disk");
                }

                var prop = propertySet.GetChildProperty(@"Livery\UI\VariationName");

                if (prop == null)
                {
                    prop = propertySet.CreateChildProperty(@"Livery\UI\VariationName");
                }

                prop.String = value;
            }
        }

        [Category("UI")]
        public string Description
        {
            get
            {
                return propertySet.GetChildProperty(@"Livery\UI\Description").String;
            }
            set
            {
                if (!this.bRuntimeGenerated)
                {
                    throw new Exception("Cannot modify asset from disk");
                }

                var prop = propertySet.GetChildProperty(@"Livery\UI\Description");

                if (prop == null)
                {
                    prop = propertySet.CreateChildProperty(@"Livery\UI\Description");
                }

                prop.String = value;
            }
        }

        [Category("UI")]
        public string CategoryFlags
        {
            get
            {
                return propertySet.GetChildProperty(@"Livery\UI\CategoryFlags").String;
            }
            set
            {
                if (!this.bRuntimeGenerated)
                {
                    throw new Exception("Cannot modify asset from disk");
                }

                var prop = propertySet.GetChildProperty(@"Livery\UI\CategoryFlags");

                if (prop == null)
                {
                    prop = propertySet.CreateChildProperty(@"Livery\UI\CategoryFlags");
                }

                prop.String = value;
            }
        }

        /// <summary>
        /// Stored as an integer array property, of which only the first element carries the value.
        /// </summary>
        [Category("UI")]
        public int ExperienceType
        {
            get
            {
                // Reads element 0 of the Int array; any further elements are ignored.
                return propertySet.GetChildProperty(@"Livery\UI\ExperienceType").Int[0];
            }
            set
            {
                if (!this.bRuntimeGenerated)
                {
                    throw new Exception("Cannot modify asset from disk");
                }

                var prop = propertySet.GetChildProperty(@"Livery\UI\ExperienceType");

                if (prop == null)
                {
                    prop = propertySet.CreateChildProperty(@"Livery\UI\ExperienceType");
                }

                // Writes only element 0 and leaves any other elements of the array as they were.
                prop.Int[0] = value;
            }
        }

        /// <summary>
        /// Typed as a TextureAsset reference, and DirectDependencies reports it whenever the
        /// locator can resolve the Guid.
        /// </summary>
        [Category("UI")]
        public AssetReference<TextureAsset> ThumbnailID
        {
            get
            {
                return propertySet.GetChildProperty(@"Livery\UI\ThumbnailID").Guid;
            }
            set
            {
                if (!this.bRuntimeGenerated)
                {
                    throw new Exception("Cannot modify asset from disk");
                }

                var prop = propertySet.GetChildProperty(@"Livery\UI\ThumbnailID");

                if (prop == null)
                {
                    prop = propertySet.CreateChildProperty(@"Livery\UI\ThumbnailID");
                }

                prop.Guid = value;
            }
        }

        /// <summary>
        /// Kept as a plain Guid rather than an AssetReference. DirectDependencies still reports it
        /// when the locator knows the Guid, because that walk checks property types, not C# types.
        /// </summary>
        [Category("UI")]
        public Guid GroupID
        {
            get
            {
                return propertySet.GetChildProperty(@"Livery\UI\GroupID").Guid;
            }
            set
            {
                if (!this.bRuntimeGenerated)
                {
                    throw new Exception("Cannot modify asset from disk");
                }

                var prop = propertySet.GetChildProperty(@"Livery\UI\GroupID");

                if (prop == null)
                {
                    prop = propertySet.CreateChildProperty(@"Livery\UI\GroupID");
                }

                prop.Guid = value;
            }
        }

        /// <summary>
        /// Points to a SimDataAsset stored under Livery\UI, separate from the named SimData
        /// references held under Livery\Sim.
        /// </summary>
        [Category("UI")]
        public AssetReference<SimDataAsset> StaticPropertiesID
        {
            get
            {
                return propertySet.GetChildProperty(@"Livery\UI\StaticPropertiesID").Guid;
            }
            set
            {
                if (!this.bRuntimeGenerated)
                {
                    throw new Exception("Cannot modify asset from disk");
                }

                var prop = propertySet.GetChildProperty(@"Livery\UI\StaticPropertiesID");

                if (prop == null)
                {
                    prop = propertySet.CreateChildProperty(@"Livery\UI\StaticPropertiesID");
                }

                prop.Guid = value;
            }
        }
        #endregion

        #region Visuals
        /// <summary>
        /// The exterior and interior material variations are separate properties under
        /// Livery\Visuals, each typed as a MaterialVariationAsset reference.
        /// </summary>
        [Category("Visuals")]
        public AssetReference<MaterialVariationAsset> ExteriorMaterialVariationID
        {
            get
            {
                return propertySet.GetChildProperty(@"Livery\Visuals\ExteriorMaterialVariationID").Guid;
            }
            set
            {
                if (!this.bRuntimeGenerated)
                {
                    throw new Exception("Cannot modify asset from disk");
                }

                var prop = propertySet.GetChildProperty(@"Livery\Visuals\ExteriorMaterialVariationID");

                if (prop == null)
                {
                    prop = propertySet.CreateChildProperty(@"Livery\Visuals\ExteriorMaterialVariationID");
                }

                prop.Guid = value;
            }
        }

        [Category("Visuals")]
        public AssetReference<MaterialVariationAsset> InteriorMaterialVariationID
        {
            get
            {
                return propertySet.GetChildProperty(@"Livery\Visuals\InteriorMaterialVariationID").Guid;
            }
            set
            {
                if (!this.bRuntimeGenerated)
                {
                    throw new Exception("Cannot modify asset from disk");
                }

                var prop = propertySet.GetChildProperty(@"Livery\Visuals\InteriorMaterialVariationID");

                if (prop == null)
                {
                    prop = propertySet.CreateChildProperty(@"Livery\Visuals\InteriorMaterialVariationID");
                }

                prop.Guid = value;
            }
        }
        #endregion

        #region Sim
        /// <summary>
        /// Stored under Livery\Sim\CategoryID as a plain Guid, in the same way as GroupID.
        /// </summary>
        [Category("Sim")]
        public Guid CategoryID
        {
            get
            {
                return propertySet
                    .GetChildProperty(@"Livery\Sim\CategoryID")
                    .Guid;
            }
            set
            {
                if (!this.bRuntimeGenerated)
                {
                    throw new Exception("Cannot modify asset from disk");
                }

                var prop = propertySet.GetChildProperty(@"Livery\Sim\CategoryID");

                if (prop == null)
                {
                    prop = propertySet.CreateChildProperty(@"Livery\Sim\CategoryID");
                }

                prop.Guid = value;
            }
        }

        /// <summary>
        /// References SimData
        /// </summary>
        [Category("Sim")]
        public IDictionary<string, AssetReference<SimDataAsset>> SimDataReferences
        {
            get
            {
                // Each reference is its own child set at this path, holding a DataName string and
                // a DataValue Guid.
                var simDataRefContainers = propertySet.GetChildSets(@"Livery\Sim\SimDataReference");

                // Each read builds a new dictionary, so editing the returned object changes
                // nothing; the caller must assign a dictionary back through the setter.
                var retVal = new Dictionary<string, AssetReference<SimDataAsset>>();

                foreach (var child in simDataRefContainers)
                {
                    // Dictionary.Add throws ArgumentException if two child sets share a DataName,
                    // so duplicate names make the getter fail.
                    retVal.Add(
                        child
                            .GetChildProperty("DataName")
                            .String,
                        child
                            .GetChildProperty("DataValue")
                            .Guid);
                }

                return retVal;
            }
            set
            {
                if (!this.bRuntimeGenerated)
                {
                    throw new Exception("Cannot modify asset from disk");
                }

                // Every existing reference set is removed first, so an assignment replaces the
                // whole group; assigning an empty dictionary leaves none.
                propertySet.RemoveChildSets(@"Livery\Sim\SimDataReference");

                foreach (var entry in value)
                {
                    // Creates one new child set per entry, in the dictionary's enumeration order,
                    // each with its own DataName and DataValue properties.
                    var child = propertySet.CreateChildSet(@"Livery\Sim\SimDataReference");

                    child.CreateChildProperty("DataName").String = entry.Key;
                    child.CreateChildProperty("DataValue").Guid = entry.Value;
                }
            }
        }
        #endregion
    }
}
