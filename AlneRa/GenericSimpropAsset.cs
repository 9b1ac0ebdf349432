/*
 * Wraps a SimProp property set as an asset, either loaded from the file at the metadata's virtual
 * path or created empty from supplied metadata, and exposes it to a WPF property grid.
 * Dependencies are not stored but recomputed on every read of DirectDependencies by walking the
 * property set tree recursively.
 */
using AlneRa.SimProp;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace AlneRa
{
    [AssetType("CBE4B7E4-A2E7-4078-B031-BA309E04417A")]
    public class GenericSimpropAsset : IAsset
    {
        protected bool bRuntimeGenerated = false;

        protected AlneRa.SimProp.PropertySet propertySet;

        internal GenericSimpropAsset()
        {
            // The parameterless constructor always throws, so instances must come from the id or
            // metadata constructors.
            throw new System.Exception("HOW DID I GET HERE?");
        }

        internal GenericSimpropAsset(Guid id)
        {
            // Locate meta

            MetaData = AssetLocator.Instance.GetAssetMetadata(id);

            if (MetaData == null)
            {
                throw new Exception("Could not find asset '" + id.ToString() + "'");
            }

            using (Stream stream = FileLocator.Instance.OpenFile(MetaData.VirtualPath))
            {
                this.propertySet = PropertySet.Load(null, stream);
            }
        }

        public GenericSimpropAsset(AssetMetadata meta)
        {
            MetaData = meta;
            // Marks assets built from supplied metadata rather than loaded from a file.
            bRuntimeGenerated = true;
            propertySet = PropertySet.CreateDocument(null);
        }

        [ExpandableObject]
        public PropertySet PropertySet { get { return propertySet; } }

        [ExpandableObject]
        [Category("Metadata")]
        public IAssetMetadata MetaData { get; protected set; }

        [Browsable(false)]
        public virtual IEnumerable<Guid> DirectDependencies
        {
            get
            {
                // A HashSet drops duplicates, so a GUID referenced by several properties is
                // reported once.
                ISet<Guid> dependencies = new HashSet<Guid>();
                GetDependencies(propertySet, ref dependencies);
                return dependencies;
            }
        }

        private void GetDependencies(AlneRa.SimProp.PropertySet set, ref ISet<Guid> dependencies)
        {
            foreach (var property in set.ChildProperties)
            {
                // A Guid property counts only when it resolves to known asset metadata.
                if (property.Type == AlneRa.SimProp.Type.Guid && AssetLocator.Instance.GetAssetMetadata(property.Guid) != null)
                {
                    dependencies.Add(property.Guid);
                }
            }

            foreach (var child in set.ChildSets)
            {
                // Recurses depth-first into every child set, adding to the same set that was
                // passed down.
                GetDependencies(child, ref dependencies);
            }
        }
    }
}
