/*
 * Loads a terrain lookup XML file, requires it to contain exactly one TextureLookup element, and
 * turns every FallbackId value into a Guid dependency.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace AlneRa
{
    [NonAssetType(".lclookup")]
    public class TerrainLookupTable : IAsset
	{
		public IAssetMetadata MetaData { get; private set; }

        [System.ComponentModel.Browsable(false)]
        public IEnumerable<Guid> DirectDependencies { get; private set; }

        public TerrainLookupTable(string virtualPath)
		{
			this.MetaData = new NonAssetMetadata(virtualPath);
            using (var s = FileLocator.Instance.OpenFile(virtualPath))
            {
                var xml = XElement.Load(s);

                // Having zero or several TextureLookup elements anywhere in the tree throws here,
                // before any dependencies are set.
                if ((from x in xml.Descendants("TextureLookup") select x).Count() != 1)
                    throw new Exception("Invalid TerrainLookupTable format");

                // FallbackId is searched at any depth, and duplicate values are kept.
                this.DirectDependencies = (from xElement in xml.Descendants("FallbackId") select Guid.Parse(xElement.Value)).ToList();
            }
		}

	}

}
