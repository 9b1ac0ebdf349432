/*
 * Supplies metadata for files that are not full assets by keeping only the virtual path given at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace AlneRa
{

    public class NonAssetMetadata : IAssetMetadata
    {
        /// <summary>
        /// ID and Type are both the empty Guid for every instance, so instances cannot be told
        /// apart by either value.
        /// </summary>
        public Guid ID => Guid.Empty;
        public Guid Type => Guid.Empty;
        public string VirtualPath { get; private set; }
        public IEnumerable<string> Tags
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public void Save(Stream s)
        {
            throw new NotImplementedException();
        }

        public NonAssetMetadata(string virtualPath)
        {
            this.VirtualPath = virtualPath;
        }

    }

}
