/*
 * Represents a .airports file as an asset whose metadata holds only its virtual path, and which
 * never lists any dependencies.
 */
using System;
using System.Collections.Generic;

namespace AlneRa
{
    [NonAssetType(".airports")]
    public class Airports : IAsset
	{
		public IAssetMetadata MetaData { get; private set; }

        [System.ComponentModel.Browsable(false)]
        public IEnumerable<Guid> DirectDependencies { get; private set; }

        public Airports(string virtualPath)
        {
            this.MetaData = new NonAssetMetadata(virtualPath);
            // Always empty, because the file's contents are never read.
            this.DirectDependencies = new List<Guid>();
        }

    }

}
