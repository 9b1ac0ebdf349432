/*
 * Reads one asset's metadata (id, type, tags) from a property-set stream and writes it back out as
 * XML. The asset's path is passed in by the caller instead of being read from the stream.
 */
using AlneRa.SimProp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace AlneRa
{
    public class AssetMetadata : IAssetMetadata
    {
        internal string virtualPath;
        internal Guid id;
        internal Guid type;
        internal List<string> tags;

        public Guid ID { get { return id; } set { id = value; } }
        public Guid Type { get { return type; } set { type = value; } }
        public string VirtualPath { get { return virtualPath; } set { virtualPath = value; } }
        /// <summary>
        /// The setter stores a copy of the sequence; the getter returns the stored list, which Load
        /// sets to null when there are no tags.
        /// </summary>
        public IEnumerable<string> Tags { get { return tags; } set { tags = value.ToList(); } }

        public void Load(Stream s, string virtualPath)
        {
            this.virtualPath = virtualPath;
            PropertySet set = PropertySet.Load(null, s);
            // Guid.Parse throws if the id is missing or not a valid Guid. It also accepts the
            // braced form that Save writes.
            id = Guid.Parse(set.GetChildProperty(@"Metadata\id").String);
            // Editor materials do not yet have asset types, we are using extension 
            if (set.GetChildProperty(@"Metadata\Type") != null)
            {
                type = set.GetChildProperty(@"Metadata\Type").Guid;  
            }
            else if (Path.GetExtension(virtualPath).Equals(".png", StringComparison.OrdinalIgnoreCase) || 
                Path.GetExtension(virtualPath).Equals(".psd", StringComparison.OrdinalIgnoreCase))
            {
                //temporary fix while we wait for the editor to output asset types for texture files
                type = Asset.Type.Texture.ToGuid();
            }
            else if (Path.GetExtension(virtualPath).Equals(".spb", StringComparison.OrdinalIgnoreCase))
            {
                //temporary fix while we wait for the editor to output asset types for modeldef files
                type = Asset.Type.GenericSimprop.ToGuid();
            }
            else
            {
                // Assets with no stored type and an unrecognized extension cannot be indexed.
                throw new Exception("Invalid type id in asset " + virtualPath);
            }
            tags = set.GetChildProperties(@"Metadata\Tag").Select(x => x.String).ToList();
            // No tags is stored as null, so Save writes no Tag entries for it.
            if (tags.Count() == 0)
                tags = null;
        }

        public void Save(Stream s)
        {
            PropertySet document = PropertySet.CreateDocument(null);
            PropertySet mds = document.CreateChildSet("Asset.Metadata");
            // Written in braced form; Load's Guid.Parse reads this format back.
            mds.CreateChildProperty("id").String = "{"+id.ToString()+"}";
            mds.CreateChildProperty("Type").Guid = type;
            if (tags != null)
            {
                foreach (var tag in tags)
                    mds.CreateChildProperty("Tag").String = tag;
            }
            // Serialized as XML regardless of the format the metadata was loaded from.
            document.Save(s, Format.XML);
        }
    }
}
