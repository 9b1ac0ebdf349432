/*
 * Wraps one texture asset and converts texture streams between formats. Its bytes are read lazily
 * from the file behind its metadata path, or set directly when the asset was made at runtime. They
 * are decoded on demand into a frozen WPF image, which is cached only through a weak reference.
 * Static helpers pick the target file type, format number and mip setting from the source's
 * reported info, and record that format as a name suffix such as _BGR or _DXT5. Exporting to PSD
 * appends the suffix, and importing back reads it from the name, strips it and restores a .dds or
 * .png extension.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Media;

namespace AlneRa
{
    /// <summary>
    /// The GUID matches the one on TextureFactory's AssetFactory attribute, which names this type
    /// as the asset it builds.
    /// </summary>
    [AssetType("FAAC47A8-FF97-411B-938C-CABD3AA77143")]
    public class TextureAsset : IAsset
    {
        /// <summary>
        /// Set only by the constructors; the RawData getter reads its VirtualPath to find the file.
        /// </summary>
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ExpandableObject, System.ComponentModel.Category("Metadata")]
        public IAssetMetadata MetaData { get; private set; }

        /// <summary>
        /// Returns a new empty list on every read, so a texture reports no dependencies.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public System.Collections.Generic.IEnumerable<Guid> DirectDependencies { get { return new System.Collections.Generic.List<Guid>(); } }

        /// <summary>
        /// Hands the decoded image to the action. If the weakly held image is still alive, the
        /// action runs on the caller's thread while thisLock is held. Otherwise it runs later on a
        /// thread-pool worker after RawData is decoded, so callers cannot rely on which thread runs
        /// it.
        /// </summary>
        public void GetImageSource(Action<ImageSource> action)
        {
            lock(thisLock)
            {
                // The image is read once, so a collection between check and use cannot null it.
                var cached = uncompressedSource?.Target as ImageSource;
                if (cached == null)
                {
                    System.Threading.ThreadPool.QueueUserWorkItem((state) =>
                    {
                        ImageSource image;
                        // The worker checks again under the lock because another queued request
                        // may have decoded and cached the image since the outer check; only the
                        // first one to get here converts.
                        lock(thisLock)
                        {
                            image = uncompressedSource?.Target as ImageSource;
                            if (image == null)
                            {
                                var source = DDSConverter.DDSConverter.Convert(RawData);
                                // Freezing makes the image read-only, so it can be handed from the
                                // worker thread to callbacks on other threads, including the WPF
                                // UI thread.
                                source.Freeze();
                                // Only a weak reference is kept, so the garbage collector may
                                // reclaim the image once no caller holds it; the next request then
                                // decodes RawData again.
                                uncompressedSource = new WeakReference(source);
                                image = source;
                            }
                        }
                        // The image taken under the lock is passed, so setting RawData or a
                        // collection in between cannot take it from the action.
                        action(image);
                    });
                }
                else
                {
                    // In this cached case the action finishes before GetImageSource returns.
                    action(cached);
                }
            }
        }

        /// <summary>
        /// Guards the check-and-set of uncompressedSource in GetImageSource, both on the calling
        /// thread and in the pool workers.
        /// </summary>
        private object thisLock = new object();

        public TextureAsset()
        {
            // This constructor is exclusively here to allow the textureasset to have a default constructor so it appears in the creation wizard.
            // We therefore omit the standard private modifier and accept some janky, hopefully-not-implemented behaviour.
            // Ideally, only the caller will need access to the constructor, but that doesn't seem to be possible.
            throw new Exception("HOW DID I GET HERE?");
        }

        /// <summary>
        /// Used by TextureFactory. It looks the metadata up by id and throws when none is found,
        /// which the factory turns into a null asset. bRuntimeGenerated stays false, so RawData
        /// cannot be assigned on such an asset.
        /// </summary>
        internal TextureAsset(Guid id)
        {
            MetaData = AssetLocator.Instance.GetAssetMetadata(id);
            if (MetaData == null)
            {
                throw new Exception("Could not find asset '" + id + "'");
            }
        }

        /// <summary>
        /// Builds an asset in memory from the given metadata; marking it runtime-generated is what
        /// lets the RawData setter accept new bytes.
        /// </summary>
        public TextureAsset(AssetMetadata meta)
        {
            MetaData = meta;
            bRuntimeGenerated = true;
        }

        private bool bRuntimeGenerated = false;
        /// <summary>
        /// Null until first read from the file or set; once loaded it is kept for the life of the
        /// object.
        /// </summary>
        private byte[] rawData;

        [System.ComponentModel.Browsable(false)]
        public byte[] RawData
        {
            get
            {
                if (rawData == null)
                {
                    // Loads the whole file behind MetaData.VirtualPath on first access, and later
                    // reads return the same array.
                    using (Stream stream = FileLocator.Instance.OpenFile(MetaData.VirtualPath))
                    {
                        // The buffer is sized from stream.Length, so the stream must report its
                        // length; if the stream ends early, the remaining bytes stay zero.
                        rawData = new byte[stream.Length];
                        // Reads until the buffer is full, as one Read may return fewer bytes.
                        int length = 0, read;
                        while (length < rawData.Length && (read = stream.Read(rawData, length, rawData.Length - length)) > 0)
                            length += read;
                    }
                }
                return rawData;
            }
            set
            {
                // Assets loaded by id from disk are read-only; only those built with the
                // AssetMetadata constructor may be given new bytes.
                if (!bRuntimeGenerated)
                {
                    throw new Exception("Cannot modify asset from disk");
                }
                // This compares references. Assigning the same array keeps the cached image, while
                // any other array, even with equal contents, drops it so the next GetImageSource
                // decodes the new bytes.
                if (rawData != value)
                {
                    rawData = value;
                    uncompressedSource = null;
                }
            }
        }

        /// <summary>
        /// Weak handle to the last decoded image; null before the first decode and after RawData is
        /// replaced.
        /// </summary>
        private WeakReference uncompressedSource;

        /// <summary>
        /// Tells whether a name without extension already ends in a suffix accepted for the file
        /// type and format number, compared case-insensitively. Several suffixes are accepted per
        /// format: for example, 71 accepts _F, _R, _CM, _L or _DXT1, so "wall_r" passes. Formats
        /// other than 28, 71, 77 and 87, and file types other than the two WIC ones and DDS, throw
        /// NotImplementedException.
        /// </summary>
        static private bool HasValidFormatPostfix(string filename, DDSConverter.DDSConverter.FileType fileType, int format)
        {
            switch (fileType)
            {
                case DDSConverter.DDSConverter.FileType.WIC:
                case DDSConverter.DDSConverter.FileType.WIC_ROTATED:
                    if (filename.EndsWith("_PNG", StringComparison.OrdinalIgnoreCase))
                        return true;
                    else
                        return false;
                case DDSConverter.DDSConverter.FileType.DDS:
                    switch (format)
                    {
                        // map daytime
                        case 28:
                            if (filename.EndsWith("_BGR", StringComparison.OrdinalIgnoreCase))
                                return true;
                            else
                                return false;
                        // alpha daytime/long_lit
                        case 71:
                            if (filename.EndsWith("_F", StringComparison.OrdinalIgnoreCase) ||
                                filename.EndsWith("_R", StringComparison.OrdinalIgnoreCase) ||
                                filename.EndsWith("_CM", StringComparison.OrdinalIgnoreCase) ||
                                filename.EndsWith("_L", StringComparison.OrdinalIgnoreCase) ||
                                filename.EndsWith("_DXT1", StringComparison.OrdinalIgnoreCase))
                                return true;
                            else
                                return false;
                        case 77: // DDS_DXT5
                            if (filename.EndsWith("_A", StringComparison.OrdinalIgnoreCase) ||
                                filename.EndsWith("_AR", StringComparison.OrdinalIgnoreCase) ||
                                filename.EndsWith("_N", StringComparison.OrdinalIgnoreCase) ||
                                filename.EndsWith("_S", StringComparison.OrdinalIgnoreCase) ||
                                filename.EndsWith("_FB", StringComparison.OrdinalIgnoreCase) ||
                                filename.EndsWith("_DXT5", StringComparison.OrdinalIgnoreCase))
                                return true;
                            else
                                return false;
                        // lightmap
                        case 87:
                            if (filename.EndsWith("_RGB", StringComparison.OrdinalIgnoreCase) ||
                                filename.EndsWith("_CL", StringComparison.OrdinalIgnoreCase))
                                return true;
                            else
                                return false;
                        default:
                            throw new NotImplementedException();
                    }
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Gives the single suffix appended when a name lacks a valid one, which is also the suffix
        /// stripped on import. Format 0 maps to an empty suffix, and any other unlisted format or
        /// file type throws NotImplementedException.
        /// </summary>
        static private string GetFormatPostfix(DDSConverter.DDSConverter.FileType fileType, int format)
        {
            switch (fileType)
            {
                case DDSConverter.DDSConverter.FileType.WIC:
                case DDSConverter.DDSConverter.FileType.WIC_ROTATED:
                    return "_PNG";
                case DDSConverter.DDSConverter.FileType.DDS:
                    switch (format)
                    {
                        // regular
                        case 0:
                            return "";
                        // map daytime
                        case 28:
                            return "_BGR";
                        // alpha daytime
                        case 71: // DDS_DXT1
                            return "_DXT1";
                        // map nighttime? runway, taxiway, stands_4326, stands_66122, helipad
                        case 77: // DDS_DXT5
                            return "_DXT5";
                        // lightmap
                        case 87:
                            return "_RGB";
                        default:
                            throw new NotImplementedException();

                    }
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Reverses the suffix scheme from a full file name. For .psd the suffix decides the type
        /// and format, tested in order: _PNG, then _RGB or _CL, then the 77 group, then the 71
        /// group, then _BGR; the first match wins, so "tree_N.psd" yields DDS with 77. Other
        /// extensions ignore the suffix: .png gives WIC, and .dds, .jpg or .bmp give DDS with
        /// format 0.
        /// </summary>
        static private void GetFormatFromPostfix(string filename, out DDSConverter.DDSConverter.FileType fileType, out int format)
        {
            var extension = System.IO.Path.GetExtension(filename);
            filename = System.IO.Path.GetFileNameWithoutExtension(filename);
            if (string.Equals(extension, ".psd", StringComparison.OrdinalIgnoreCase))
            {
                if (filename.EndsWith("_PNG", StringComparison.OrdinalIgnoreCase))
                {
                    fileType = DDSConverter.DDSConverter.FileType.WIC;
                    format = 0;
                    return;
                }
                else if (filename.EndsWith("_RGB", StringComparison.OrdinalIgnoreCase) || filename.EndsWith("_CL", StringComparison.OrdinalIgnoreCase))
                {
                    fileType = DDSConverter.DDSConverter.FileType.DDS;
                    format = 87;
                    return;
                }
                else if (filename.EndsWith("_A", StringComparison.OrdinalIgnoreCase) ||
                    filename.EndsWith("_AR", StringComparison.OrdinalIgnoreCase) ||
                    filename.EndsWith("_N", StringComparison.OrdinalIgnoreCase) ||
                    filename.EndsWith("_S", StringComparison.OrdinalIgnoreCase) ||
                    filename.EndsWith("_FB", StringComparison.OrdinalIgnoreCase) ||
                    filename.EndsWith("_CL", StringComparison.OrdinalIgnoreCase) ||
                    filename.EndsWith("_DXT5", StringComparison.OrdinalIgnoreCase)
                    )
                {
                    fileType = DDSConverter.DDSConverter.FileType.DDS;
                    format = 77;
                    return;
                }
                else if (filename.EndsWith("_F", StringComparison.OrdinalIgnoreCase) ||
                    filename.EndsWith("_R", StringComparison.OrdinalIgnoreCase) ||
                    filename.EndsWith("_CM", StringComparison.OrdinalIgnoreCase) ||
                    filename.EndsWith("_L", StringComparison.OrdinalIgnoreCase) ||
                    filename.EndsWith("_DXT1", StringComparison.OrdinalIgnoreCase))
                {
                    fileType = DDSConverter.DDSConverter.FileType.DDS;
                    format = 71;
                    return;
                }
                else if (filename.EndsWith("_BGR", StringComparison.OrdinalIgnoreCase))
                {
                    fileType = DDSConverter.DDSConverter.FileType.DDS;
                    format = 28;
                    return;
                }
                else
                {
                    // A .psd whose name ends in none of the known suffixes cannot be mapped, just
                    // as an unknown extension below cannot.
                    throw new NotImplementedException();
                }
            }
            else if (string.Equals(extension, ".png", StringComparison.OrdinalIgnoreCase))
            {
                fileType = DDSConverter.DDSConverter.FileType.WIC;
                format = 0;
            }
            else if (string.Equals(extension, ".dds", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(extension, ".jpg", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(extension, ".bmp", StringComparison.OrdinalIgnoreCase))
            {
                fileType = DDSConverter.DDSConverter.FileType.DDS;
                format = 0;
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Runs the conversion on the thread pool and returns the path the output should be saved
        /// under, which may differ from outputAssetPath in extension and suffix. For PSD the input
        /// is not probed first. Otherwise its type, format and width are read: WIC input is kept as
        /// .png, any input that is neither WIC nor DDS becomes .dds, and DDS input leaves
        /// requestedFileType at 0.
        /// </summary>
        static public System.Threading.Tasks.Task<string> ConvertToOutputFormatAsync(Stream input, OutputTextureFormat outputTextureFormat, DDSConverter.DDSConverter.ConversionFlags conversionFlags, string outputAssetPath, Int32 targetWidth, Int32 targetHeight, Stream output)
        {
            return System.Threading.Tasks.Task.Run(() =>
            {
                DDSConverter.DDSConverter.FileType nativeFileType = 0;
                int nativeFormat = 0;
                int nativeWidth = 0;
                int requestedFormat = 0;
                int mipMaps = 0;
                DDSConverter.DDSConverter.FileType requestedFileType = 0;
                if (outputTextureFormat == OutputTextureFormat.PSD)
                {
                    requestedFileType = DDSConverter.DDSConverter.FileType.PSD;
                }
                else
                {
                    DDSConverter.DDSConverter.GetTextureInfo(input, ref nativeFileType, ref nativeFormat, ref nativeWidth);
                    // GetTextureInfo reads from the stream, so it is rewound for ConvertTo; the
                    // input must therefore be seekable.
                    input.Seek(0, SeekOrigin.Begin);
                    if (nativeFileType == DDSConverter.DDSConverter.FileType.WIC || nativeFileType == DDSConverter.DDSConverter.FileType.WIC_ROTATED)
                    {
                        requestedFileType = DDSConverter.DDSConverter.FileType.WIC;
                        // Only the extension changes here; any suffix in the name is handled after
                        // conversion, and only for PSD.
                        outputAssetPath = System.IO.Path.ChangeExtension(outputAssetPath, ".png");
                    }
                    else if (nativeFileType != DDSConverter.DDSConverter.FileType.DDS)
                    {
                        requestedFileType = DDSConverter.DDSConverter.FileType.DDS;
                        outputAssetPath = System.IO.Path.ChangeExtension(outputAssetPath, ".dds");
                        // A width of 1 asks for a mip count of -1 instead of the default 0, and
                        // the value is passed to ConvertTo unchanged.
                        if (nativeWidth == 1)
                            mipMaps = -1;
                    }
                    if (nativeFileType != DDSConverter.DDSConverter.FileType.WIC && nativeFileType != DDSConverter.DDSConverter.FileType.WIC_ROTATED)
                    {
                        // The PMAlpha flag is kept only for source formats 87, 28, 71 and 77 and
                        // is cleared for every other format.
                        if ((conversionFlags & DDSConverter.DDSConverter.ConversionFlags.PMAlpha) != 0 && 
                            nativeFormat != 87 &&
                            nativeFormat != 28 &&
                            nativeFormat != 71 &&
                            nativeFormat != 77)
                        {
                            conversionFlags &= ~DDSConverter.DDSConverter.ConversionFlags.PMAlpha;
                        }
                            // Source format 62 is requested as 71, and 87 or 28 as 77; every other
                            // format leaves requestedFormat at 0.
                            if (nativeFormat == 62)
                        {
                            requestedFormat = 71;
                        }
                        if (nativeFormat == 87 || nativeFormat == 28)
                        {
                            // Map DXT5 onto files in XP9 that are lacking _(dge)n|s to ensure proper PM -> TM alpha conversion
                            requestedFormat = 77;
                        }
                    }
                }

                // The values ConvertTo leaves in the ref arguments are what the suffix check below
                // uses; in the PSD case the input was never probed before this call.
                DDSConverter.DDSConverter.ConvertTo(
                    input,
                    conversionFlags,
                    requestedFileType,
                    requestedFormat,
                    mipMaps,
                    targetWidth,
                    targetHeight,
                    ref nativeFileType,
                    ref nativeFormat,
                    ref nativeWidth,
                    output);

                // validate postfix
                if (outputTextureFormat == OutputTextureFormat.PSD)
                {
                    // Example: exporting "roof.dds" when ConvertTo reports DDS format 77 finds no
                    // valid suffix on "roof", so the path becomes "roof_DXT5.dds" and then
                    // "roof_DXT5.psd". "roof_N.dds" is already valid and simply becomes
                    // "roof_N.psd".
                    if (!HasValidFormatPostfix(System.IO.Path.GetFileNameWithoutExtension(outputAssetPath), nativeFileType, nativeFormat))
                    {
                        var otherPostfix = GetFormatPostfix(nativeFileType, nativeFormat);
                        outputAssetPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(outputAssetPath), System.IO.Path.GetFileNameWithoutExtension(outputAssetPath) + otherPostfix + System.IO.Path.GetExtension(outputAssetPath));
                    }
                    outputAssetPath = System.IO.Path.ChangeExtension(outputAssetPath, ".psd");
                }
                return outputAssetPath;
            });
        }

        /// <summary>
        /// Synchronous inverse of the PSD export. The target type and format come from the name's
        /// extension and suffix. filename is rewritten in place to the name the result should be
        /// saved under, and input is converted into output with flags 0, mip count 0 and -1 for
        /// both target sizes.
        /// </summary>
        static public void ConvertFromOutputFormat(Stream input, ref string filename, Stream output)
        {
            DDSConverter.DDSConverter.FileType nativeFileType = 0;
            int nativeFormat = 0;
            int nativeWidth = 0;

            DDSConverter.DDSConverter.FileType requestedFileType;
            int requestedFormat;
            int requestedMipMaps = 0;

            // Unknown extensions or suffixes throw here, before filename is changed or anything is
            // written to output.
            GetFormatFromPostfix(filename, out requestedFileType, out requestedFormat);

            // strip format postfix from filename
            var postfix = GetFormatPostfix(requestedFileType, requestedFormat);
            // Removes the suffix only where it sits just before a dot, in any case as it is
            // recognised, so "roof_DXT1.psd" and "roof_dxt1.psd" become "roof.psd"; an alternate
            // suffix such as _F is not the canonical one and is left in the name.
            filename = Regex.Replace(filename, Regex.Escape(postfix + "."), ".", RegexOptions.IgnoreCase);

            // Any extension becomes .dds for DDS targets and .png otherwise; for example,
            // "roof_DXT5.psd" becomes "roof.psd" and then "roof.dds".
            filename = System.IO.Path.ChangeExtension(filename, requestedFileType == DDSConverter.DDSConverter.FileType.DDS ? ".dds" : ".png");
            DDSConverter.DDSConverter.ConvertTo(input, 0, requestedFileType, requestedFormat, requestedMipMaps, -1, -1, ref nativeFileType, ref nativeFormat, ref nativeWidth, output);
        }
    }
}
