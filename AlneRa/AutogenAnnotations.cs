/*
 * Represents a .annotations file as an asset whose metadata holds only its virtual path, and which
 * never lists any dependencies.
 */
using System;
using System.Collections.Generic;

namespace AlneRa
{
    [NonAssetType(".annotations")]
    public class AutogenAnnotations : IAsset
	{
		public IAssetMetadata MetaData { get; private set; }

        [System.ComponentModel.Browsable(false)]
        public IEnumerable<Guid> DirectDependencies { get; private set; }

        public AutogenAnnotations(string virtualPath)
        {
            this.MetaData = new NonAssetMetadata(virtualPath);
            // Always empty, because the file's contents are never opened or read.
            this.DirectDependencies = new List<Guid>();
        }

    }

}
