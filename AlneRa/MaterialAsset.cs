/*
 * Exposes a material asset, stored in a property set, to a WPF property grid. It shows a
 * shader-pipeline reference, the raw set, and the child properties under Material\Properties, both
 * grouped by name and as an expandable set. Setters check the inherited bRuntimeGenerated flag, so
 * only runtime-generated assets accept writes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
using AlneRa.SimProp;

namespace AlneRa
{
    [AssetType("F742E2BF-9723-4820-B678-8681EF7B3D62")]
    public class MaterialAsset : GenericSimpropAsset
    {
        internal MaterialAsset(Guid id) : base(id)
        {
        }
        /// <summary>
        /// Unlike the internal Guid constructor that MaterialFactory calls, this one also creates
        /// the FlexMaterial.Material\Properties child set.
        /// </summary>
        public MaterialAsset(AssetMetadata meta) : base(meta)
        {
            propertySet.CreateChildSet("FlexMaterial.Material\\Properties");
        }
        [Category("Material")]
        public AssetReference<ShaderPipelineAsset> ShaderPipeline
        {
            get => propertySet.GetChildProperty(@"Material\ShaderPipeline").Guid;
            set
            {
                // The setter throws when bRuntimeGenerated is false, and it creates the property
                // on the first write.
                if (!bRuntimeGenerated) { throw new Exception("Cannot modify asset from disk"); }
                var item = propertySet.GetChildProperty(@"Material\ShaderPipeline");
                if (item == null) { item = propertySet.CreateChildProperty(@"Material\ShaderPipeline"); }
                item.Guid = value;
            }
        }
        [Browsable(false)]
        public PropertySet PropertySet => base.PropertySet;
        [Browsable(false)]
        [Category("Material")]
        public Dictionary<string, List<Property>> Properties
        {
            get
            {
                // Grouping by name keeps every entry that shares a name, in enumeration order, and
                // a new dictionary is built on each read.
                var ret = new Dictionary<string, List<Property>>();
                foreach (var item in propertySet.GetChildSet("Material\\Properties").ChildProperties)
                {
                    if (!ret.ContainsKey(item.Name)) { ret[item.Name] = new List<Property>(); }
                    ret[item.Name].Add(item);
                }
                return ret;
            }
        }
        [ExpandableObject]
        [DisplayName("Properties")]
        [Category("Material")]
        public PropertySet PropertiesSet => propertySet.GetChildSet("Material\\Properties");
    }
}
