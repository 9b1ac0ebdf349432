/*
 * Wraps a material-variation property set for editing in a property grid and for computing
 * per-instance numbers. The asset references either a model or a base variation, and it holds
 * material maps that pair a model material name with a material reference; MaterialMapCollection
 * and MaterialMapDescriptor turn each map into one editable grid row. GetInstanceDataGroups parses
 * instance-data strings into fixed values, choice lists or ranges. Those are then resolved at
 * random by the InstanceData property, or from fractional caller selectors by
 * GetSpecificInstanceData. Every setter throws unless the inherited bRuntimeGenerated flag is set.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.ComponentModel;
using System.Collections.Generic;
using AlneRa.SimProp;
using PropertyDescriptor = System.ComponentModel.PropertyDescriptor;
using Type = System.Type;

namespace AlneRa
{
    [AssetType("B083A657-C6E4-4AD4-93F3-8BCF61AE3629")]
    public class MaterialVariationAsset : GenericSimpropAsset
    {
        internal MaterialVariationAsset(Guid id) : base(id) { }
        /// <summary>
        /// Only this constructor creates the MaterialVariation.MaterialVariation child set; the
        /// internal Guid constructor adds nothing to what the base constructor builds.
        /// </summary>
        public MaterialVariationAsset(AssetMetadata meta) : base(meta)
        {
            propertySet.CreateChildSet("MaterialVariation.MaterialVariation");
        }
        [Browsable(false)]
        public PropertySet PropertySet => base.PropertySet;
        [Category("References")]
        public AssetReference<ModelAsset> ModelReference
        {
            get
            {
                var item = propertySet.GetChildProperty(@"MaterialVariation\ModelReference");
                // An absent property reads as Guid.Empty rather than throwing.
                return item != null ? item.Guid : Guid.Empty;
            }
            set
            {
                if (!bRuntimeGenerated) { throw new Exception("Cannot modify asset from disk"); }
                var item = propertySet.GetChildProperty(@"MaterialVariation\ModelReference");
                // Creating the model reference removes any base-variation reference, keeping the
                // two exclusive; overwriting an existing model reference leaves the other alone.
                if (item == null)
                {
                    propertySet.RemoveChildProperty(@"MaterialVariation\BaseMaterialVariationReference");
                    item = propertySet.CreateChildProperty(@"MaterialVariation\ModelReference");
                }
                item.Guid = value;
            }
        }
        [Category("References")]
        public AssetReference<MaterialVariationAsset> BaseMaterialVariationReference
        {
            get
            {
                var item = propertySet.GetChildProperty(@"MaterialVariation\BaseMaterialVariationReference");
                return item != null ? item.Guid : Guid.Empty;
            }
            set
            {
                if (!bRuntimeGenerated) { throw new Exception("Cannot modify asset from disk"); }
                var item = propertySet.GetChildProperty(@"MaterialVariation\BaseMaterialVariationReference");
                // Mirrors ModelReference: creating this property drops the model reference.
                if (item == null)
                {
                    propertySet.RemoveChildProperty(@"MaterialVariation\ModelReference");
                    item = propertySet.CreateChildProperty(@"MaterialVariation\BaseMaterialVariationReference");
                }
                item.Guid = value;
            }
        }
        [Category("References")]
        [DisplayName("MaterialMaps")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ExpandableObject]
        public MaterialMapCollection MaterialMapCollectionProp => new MaterialMapCollection(this, MaterialMaps);
        /// <summary>
        /// Presents one MaterialMap as a grid row named by its ModelMaterialName, whose value is
        /// its MaterialID.
        /// </summary>
        internal class MaterialMapDescriptor : PropertyDescriptor
        {
            private MaterialVariationAsset owner;
            private MaterialMap materialMap;
            public MaterialMapDescriptor(MaterialVariationAsset owner, MaterialMap materialMap) : base(materialMap.ModelMaterialName, null)
            {
                this.owner = owner;
                this.materialMap = materialMap;
            }
            public override bool Equals(object obj)
            {
                var other = obj as MaterialMapDescriptor;
                // Equality is by MaterialMap reference, and MaterialMaps builds fresh wrappers on
                // each enumeration, so descriptors from separate enumerations compare unequal even
                // when they wrap the same stored set.
                return other != null && other.materialMap == materialMap;
            }
            public override int GetHashCode()
            {
                return materialMap.GetHashCode();
            }
            public override bool IsReadOnly => false;
            public override void ResetValue(object component) { }
            public override bool CanResetValue(object component) => false;
            public override bool ShouldSerializeValue(object component) => true;
            public override Type ComponentType => owner.GetType();
            public override Type PropertyType => typeof(AssetReference<MaterialAsset>);
            /// <summary>
            /// The component argument is ignored; the value always comes from the wrapped map.
            /// </summary>
            public override object GetValue(object component) => materialMap.MaterialID;
            public override void SetValue(object component, object value)
            {
                // The cast throws for values of any other type, and MaterialID's setter throws
                // when the map is not runtime-generated.
                materialMap.MaterialID = (AssetReference<MaterialAsset>)value;
                // Handlers run after the new ID is stored, so they see the new value.
                OnValueChanged(component, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Custom type descriptor, so the grid shows one row per material map instead of the
        /// collection's own members; attributes, events, converter, editor and default property are
        /// all empty or null.
        /// </summary>
        public class MaterialMapCollection : ICustomTypeDescriptor
        {
            private MaterialVariationAsset asset;
            private IEnumerable<MaterialMap> materialMaps;
            public MaterialMapCollection(MaterialVariationAsset asset, IEnumerable<MaterialMap> materialMaps)
            {
                this.asset = asset;
                this.materialMaps = materialMaps;
            }
            public AttributeCollection GetAttributes() => new AttributeCollection();
            public string GetClassName() => "MaterialMapCollection";
            public string GetComponentName() => "MaterialMapCollection";
            public TypeConverter GetConverter() => null;
            public EventDescriptor GetDefaultEvent() => null;
            public PropertyDescriptor GetDefaultProperty() => null;
            public object GetEditor(Type editorBaseType) => null;
            public EventDescriptorCollection GetEvents(Attribute[] attributes) => new EventDescriptorCollection(new EventDescriptor[0]);
            public EventDescriptorCollection GetEvents() => new EventDescriptorCollection(new EventDescriptor[0]);
            public PropertyDescriptorCollection GetProperties(Attribute[] attributes) => GetProperties();
            /// <summary>
            /// Enumerates the stored sequence on each call, so the rows reflect the property set at
            /// that moment; the attribute filter is ignored.
            /// </summary>
            public PropertyDescriptorCollection GetProperties() => new PropertyDescriptorCollection(materialMaps.Select(x => new MaterialMapDescriptor(asset, x)).ToArray());
            public object GetPropertyOwner(PropertyDescriptor pd) => this;
        }
        /// <summary>
        /// Thin view over one MaterialVariation.MaterialMap property set; reads and writes go
        /// straight to that set.
        /// </summary>
        public class MaterialMap
        {
            private PropertySet set;
            private bool bRuntimeGenerated;
            public MaterialMap()
            {
                // A map made this way gets a fresh set with a null parent argument and is always
                // writable, so it can be filled in and then assigned through MaterialMaps.
                set = PropertySet.Create(null, "MaterialVariation.MaterialMap");
                bRuntimeGenerated = true;
            }
            /// <summary>
            /// MaterialMaps uses this constructor and passes the owning asset's flag, so maps of
            /// non-runtime assets reject writes.
            /// </summary>
            internal MaterialMap(PropertySet set, bool runtime)
            {
                this.set = set;
                this.bRuntimeGenerated = runtime;
            }
            internal PropertySet Set => set;
            public string ModelMaterialName
            {
                get => set.GetChildProperty("ModelMaterialName").String;
                set
                {
                    if (!bRuntimeGenerated) { throw new Exception("Cannot modify asset from disk"); }
                    var item = set.GetChildProperty("ModelMaterialName");
                    if (item == null) { item = set.CreateChildProperty("ModelMaterialName"); }
                    item.String = value;
                }
            }
            public AssetReference<MaterialAsset> MaterialID
            {
                get => set.GetChildProperty("MaterialID").Guid;
                set
                {
                    if (!bRuntimeGenerated) { throw new Exception("Cannot modify asset from disk"); }
                    var item = set.GetChildProperty("MaterialID");
                    if (item == null) { item = set.CreateChildProperty("MaterialID"); }
                    item.Guid = value;
                }
            }
        }
        #region InstanceData
        [Category("Instance Data")]
        public Dictionary<string, double> InstanceData
        {
            get
            {
                var ret = new Dictionary<string, double>();
                // Guid.Empty makes GetInstanceDataGroups take the first InstanceData set, whatever
                // its format.
                var groups = GetInstanceDataGroups(Guid.Empty);
                if (groups.Count == 0) { return ret; }
                // A new Random is made on each read, so repeated reads can return different
                // numbers.
                var rand = new Random();
                // One group is picked uniformly. Each entry is then resolved: a choice list yields
                // one element, a range yields a uniform value (for example, (2, 6) with NextDouble
                // 0.25 gives 3), and a fixed value is used as it is.
                var idx = rand.Next(groups.Count);
                foreach (var kv in groups[idx])
                {
                    double val = 0.0;
                    if (kv.Value is double[])
                    {
                        var arr = (double[])kv.Value;
                        int valsel = rand.Next(arr.Length);
                        val = arr[valsel];
                    }
                    else if (kv.Value is Tuple<double, double>)
                    {
                        var tup = (Tuple<double, double>)kv.Value;
                        val = rand.NextDouble() * (tup.Item2 - tup.Item1) + tup.Item1;
                    }
                    else { val = (double)kv.Value; }
                    // Keyed by property name, so of two entries with the same name the later one
                    // wins.
                    ret[kv.Key.Name] = val;
                }
                return ret;
            }
        }
        [Category("Instance Data")]
        public Guid FormatID
        {
            get
            {
                var item = propertySet.GetChildProperty(@"MaterialVariation\InstanceData\FormatID");
                // Without a stored FormatID, this fixed default GUID is returned.
                if (item == null) { return Guid.Parse("{2C4C3F89-EC57-4456-9C1D-3B60325BDE40}"); }
                return item.Guid;
            }
            set
            {
                if (!bRuntimeGenerated) { throw new Exception("Cannot modify asset from disk"); }
                var item = propertySet.GetChildProperty(@"MaterialVariation\InstanceData\FormatID");
                if (item == null) { item = propertySet.CreateChildProperty(@"MaterialVariation\InstanceData\FormatID"); }
                item.Guid = value;
            }
        }
        [Browsable(false)]
        public IEnumerable<MaterialMap> MaterialMaps
        {
            get
            {
                // Each call wraps the stored sets anew; null is returned when no MaterialMap set
                // exists.
                var sets = propertySet.GetChildSets(@"MaterialVariation\MaterialMap");
                if (sets != null)
                {
                    // Select is lazy, so the wrappers are built during enumeration, not here.
                    return sets.Select(x => new MaterialMap(x, bRuntimeGenerated));
                }
                return null;
            }
            set
            {
                if (!bRuntimeGenerated) { throw new Exception("Cannot modify asset from disk"); }
                // Replaces all maps: the existing sets are removed first, then each map's own set
                // is attached under the MaterialVariation child set in the given order.
                propertySet.RemoveChildSets(@"MaterialVariation\MaterialMap");
                foreach (var map in value) { propertySet.GetChildSet("MaterialVariation").AddChildSet(map.Set); }
            }
        }
        /// <summary>
        /// Parses one format's instance data into groups. Each group is a dictionary from property
        /// to a double, a double[] of choices, or a min/max Tuple; Guid.Empty selects the first
        /// InstanceData set.
        /// </summary>
        public List<Dictionary<Property, object>> GetInstanceDataGroups(Guid instanceDataFormatId)
        {
            var ret = new List<Dictionary<Property, object>>();
            var instanceData = propertySet.GetChildSets(@"MaterialVariation\InstanceData");
            // Missing instance data, an unmatched format, or a set without groups all return an
            // empty list rather than throwing.
            if (instanceData == null) { return ret; }
            var desiredSet = instanceData.FirstOrDefault(x => ((instanceDataFormatId == Guid.Empty || x.GetChildProperty("FormatId").Guid == instanceDataFormatId)));
            if (desiredSet == null) { return ret; }
            var groups = desiredSet.GetChildSets("InstanceDataGroup");
            if (groups.Count() == 0) { return ret; }
            foreach (var group in groups)
            {
                var dict = new Dictionary<Property, object>();
                foreach (var item in group.ChildProperties)
                {
                    // FriendlyName entries are skipped, so they never appear among the values.
                    if (item.Name == "FriendlyName") { continue; }
                    object val = null;
                    // Values are parsed with the invariant culture, and commas split first, so
                    // they never act as decimal separators. For example, "1,2,4" becomes the
                    // choice list {1, 2, 4}, "0.5:2.5" or "0.5-2.5" becomes the range (0.5, 2.5),
                    // and "3" becomes the fixed value 3.
                    var parts = item.String.Split(',');
                    if (parts.Length > 1)
                    {
                        // Multiple fixed values
                        val = parts.Select(x => Double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                    }
                    else if (parts.Length == 1)
                    {
                        var s = parts[0];
                        // A '-' only separates a range after a number, so "-2" and "-2--1" keep
                        // their minus signs.
                        var minMax = Regex.Split(s, @"(?<=[0-9.]\s*)[:-]");
                        if (minMax.Length > 1)
                        {
                            // Three or more pieces, as from "1-2-3", are rejected.
                            if (minMax.Length != 2) { throw new Exception("Unexpected data in InstanceDataGroup"); }
                            val = new Tuple<double, double>(Double.Parse(minMax[0], CultureInfo.InvariantCulture), Double.Parse(minMax[1], CultureInfo.InvariantCulture));
                        }
                        else { val = Double.Parse(parts[0], CultureInfo.InvariantCulture); }
                    }
                    else { throw new Exception("Unexpected data in InstanceDataGroup"); }
                    dict[item] = val;
                }
                ret.Add(dict);
            }
            return ret;
        }
        /// <summary>
        /// Resolves one group without randomness. instanceDataGroupSelector picks the group as a
        /// fraction of the count. instanceValueSelector, keyed by each property's DefId, gives the
        /// fraction used to pick a choice or to interpolate a range.
        /// </summary>
        public Dictionary<Property, double> GetSpecificInstanceData(Guid instanceDataFormatId, double instanceDataGroupSelector, IDictionary<Guid, double> instanceValueSelector)
        {
            var ret = new Dictionary<Property, double>();
            var groups = GetInstanceDataGroups(instanceDataFormatId);
            // Clamp groupSel to [0, count - 1]
            var groupSel = Math.Min((int)(instanceDataGroupSelector * groups.Count), groups.Count - 1);
            var group = groups[groupSel];
            // The selector must hold exactly one entry per property in the group, fixed values
            // included, even though fixed values never read it.
            if (group.Count != instanceValueSelector.Count) { throw new Exception("Invalid instance value selector count"); }
            foreach (var kv in group)
            {
                double val = 0.0;
                if (kv.Value is double[])
                {
                    var arr = (double[])kv.Value;
                    // Clamp itemSel to [0, count - 1]
                    var itemSel = Math.Min((int)(instanceValueSelector[kv.Key.DefId] * arr.Length), arr.Length - 1);
                    val = arr[itemSel];
                }
                else if (kv.Value is Tuple<double, double>)
                {
                    var tup = (Tuple<double, double>)kv.Value;
                    // Ranges interpolate linearly: for example, 0.25 over (0.5, 2.5) gives 1.0.
                    val = instanceValueSelector[kv.Key.DefId] * (tup.Item2 - tup.Item1) + tup.Item1;
                }
                else { val = (double)kv.Value; }
                ret[kv.Key] = val;
            }
            // After all values are resolved, the section heights become running totals, and each
            // step uses the already-summed previous one; for example, 3, 2, 4, 1 become 3, 5, 9,
            // 10.
            var sectionHeight0 = group.FirstOrDefault(x => x.Key.Name == "Section0Height").Key;
            var sectionHeight1 = group.FirstOrDefault(x => x.Key.Name == "Section1Height").Key;
            var sectionHeight2 = group.FirstOrDefault(x => x.Key.Name == "Section2Height").Key;
            var sectionHeight3 = group.FirstOrDefault(x => x.Key.Name == "Section3Height").Key;
            if (sectionHeight1 != null)
            {
                // Order matters here: Section1 has to be summed before Section2 reads it, and
                // Section2 before Section3.
                ret[sectionHeight1] = ret[sectionHeight0] + ret[sectionHeight1];
            }
            if (sectionHeight2 != null)
            {
                ret[sectionHeight2] = ret[sectionHeight1] + ret[sectionHeight2];
            }
            if (sectionHeight3 != null)
            {
                ret[sectionHeight3] = ret[sectionHeight2] + ret[sectionHeight3];
            }
            return ret;
        }
        #endregion
    }
}
