/*
 * Holds a model as an opaque byte array taken from the file at its metadata's virtual path. The
 * bytes are read on first access and then cached. An asset built from an id is looked up through
 * the locator and is read-only. An asset built from metadata is writable.
 */
namespace AlneRa
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;

    using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

    using AlneRa.DDSConverter;

    [AssetType("B1CDF304-D3AD-4AF3-90FA-D8BC6E2BF071")]
    public class ModelAsset : IAsset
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
                // Models report no dependencies, and each read returns a new empty list.
                return new List<Guid>();
            }
        }

        public ModelAsset()
        {
            throw new Exception("HOW DID I GET HERE?");
        }

        internal ModelAsset(Guid id)
        {
            // An id with no metadata makes this constructor throw, which the factory turns into a
            // null result.
            this.MetaData = AssetLocator.Instance.GetAssetMetadata(id);

            if (this.MetaData == null)
            {
                throw new Exception("Could not find asset '" + id + "'");
            }
        }

        public ModelAsset(AssetMetadata meta)
        {
            this.MetaData = meta;
            // Only this constructor sets the flag, so only models created from metadata accept
            // writes to RawData.
            this.bRuntimeGenerated = true;
        }

        #region Extras
        [Browsable(false)]
        public byte[] RawData
        {
            get
            {
                // Loads once: later reads return the cached array, unless a writable model has had
                // RawData set to null, in which case the next read goes back to the file.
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
                // A model loaded by id rejects every write, including a write of the same array.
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
