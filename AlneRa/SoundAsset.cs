/*
 * Holds a sound as an opaque byte array read from the file at its metadata's virtual path. The
 * array is loaded lazily on first use and cached. Loading by id goes through the asset locator and
 * gives a read-only asset. Creating from metadata gives one whose bytes may be replaced.
 */
namespace AlneRa
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;

    using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

    [AssetType("149526D6-9DA3-E2B6-EE67-753BC8E1764E")]
    public class SoundAsset : IAsset
    {
        private bool bRuntimeGenerated;
        private byte[] rawData;

        [ExpandableObject]
        [Category("Metadata")]
        public IAssetMetadata MetaData { get; private set; }

        [Browsable(false)]
        public IEnumerable<Guid> DirectDependencies
        {
            get
            {
                // Sounds list no dependencies; a new empty list is returned on each read.
                return new List<Guid>();
            }
        }

        public SoundAsset()
        {
            throw new Exception("HOW DID I GET HERE?");
        }

        internal SoundAsset(Guid id)
        {
            // An unknown id throws here, and SoundFactory passes null to its callback in that
            // case.
            this.MetaData = AssetLocator.Instance.GetAssetMetadata(id);

            if (this.MetaData == null)
            {
                throw new Exception("Could not find asset '" + id + "'");
            }
        }

        public SoundAsset(AssetMetadata meta)
        {
            this.MetaData = meta;
            // The only place the flag is set, so writes to RawData succeed only for sounds built
            // from metadata.
            this.bRuntimeGenerated = true;
        }

        #region Extras
        [Browsable(false)]
        public byte[] RawData
        {
            get
            {
                // The file is opened only while the cache is null, so after the first read no
                // further file access happens unless the array is reset to null.
                if (this.rawData == null)
                {
                    // Copied through a MemoryStream, since a file from a loose folder comes as a
                    // FileStream.
                    using (var file = FileLocator.Instance.OpenFile(this.MetaData.VirtualPath))
                    using (var stream = new MemoryStream())
                    {
                        file.CopyTo(stream);
                        this.rawData = stream.ToArray();
                    }
                }

                return this.rawData;
            }
            set
            {
                // Sounds loaded by id reject any write before the cache is touched.
                if (!this.bRuntimeGenerated)
                {
                    throw new Exception("Cannot modify asset from disk");
                }

                if (this.rawData != value)
                {
                    this.rawData = value;
                }
            }
        }
        #endregion
    }
}
