/*
 * Builds a new livery from existing game assets and later packs it into a zip archive.
 * CreateFromExisting loads the selected assets' property sets and meta files, gives each selected
 * asset a fresh GUID and rewrites every reference to it. It records the packages of assets still
 * referenced by their old IDs as dependencies, and stores each asset as serialized bytes or, for
 * DDS textures, as a converted file on disk. The resulting assetIDToData map, the livery's new ID
 * and RelativeRootPath are persisted through the ISerializable members. Export reads that state
 * back, picks a free Livery_N folder in the zip and writes each meta file and asset under it,
 * converting textures back with the recorded settings.
 */
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace AlneRa
{
    [Serializable]
    public class LiverySettings : ContentSettings
    {
        /// <summary>
        /// Chooses how CreateFromExisting writes texture files to disk: Original passes
        /// FileType.Original to the converter and keeps the path, while PSD swaps the extension to
        /// .psd and passes FileType.PSD.
        /// </summary>
        public enum OutputTextureFormat
        {
            Original,
            PSD
        }

        /// <summary>
        /// ID of the livery asset among the stored assets, set to its newly generated GUID; Export
        /// looks it up in assetIDToData to locate the livery folder. Until set it is Guid.Empty.
        /// </summary>
        Guid liveryAssetID = new Guid();
        /// <summary>
        /// Display names per culture; ToString, EnglishVariationName and CreateFromExisting each
        /// build a fresh en-US CultureInfo key and rely on CultureInfo equality by name to find the
        /// entry.
        /// </summary>
        Dictionary<System.Globalization.CultureInfo, string> variationName = new Dictionary<System.Globalization.CultureInfo, string>();
        /// <summary>
        /// Stored assets keyed by their new GUIDs; each value is a TextureAssetData or
        /// SimPropAssetData, the only two kinds Export accepts.
        /// </summary>
        Dictionary<Guid, AssetData> assetIDToData = new Dictionary<Guid, AssetData>();

        /// <summary>
        /// Common state for a stored asset: the serialized meta property set and the asset's path
        /// relative to its mapping root, which Export uses as the zip entry path after renumbering
        /// the livery folder.
        /// </summary>
        [Serializable]
        class AssetData : ISerializable
        {
            public byte[] meta;
            public string virtualPath;

            public AssetData() { }

            /// <summary>
            /// Copies both fields so a subclass can be built from a filled base instance; the meta
            /// array reference is shared, not duplicated.
            /// </summary>
            public AssetData(AssetData data)
            {
                meta = data.meta;
                virtualPath = data.virtualPath;
            }

            protected AssetData(SerializationInfo info, StreamingContext context)
            {
                // Deserializing a plain AssetData is refused; only the derived types get past this
                // check, since their GetObjectData stamps their own type before calling here.
                if (info.ObjectType == typeof(AssetData))
                {
                    throw new Exception("Invalid type");
                }

                meta = (byte[])info.GetValue("meta", typeof(byte[]));
                virtualPath = info.GetString("virtualPath");
            }

            public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                // The same rule on write: a derived override must call SetType before this runs,
                // otherwise the call is rejected.
                if (info.ObjectType == typeof(AssetData))
                {
                    throw new Exception("Invalid type");
                }

                info.AddValue("meta", meta);
                info.AddValue("virtualPath", virtualPath);
            }
        }

        [Serializable]
        class SimPropAssetData : AssetData
        {
            /// <summary>
            /// Raw bytes of the asset's property set produced by WriteToSPB; left null by the
            /// constructor and filled by CreateFromExisting.
            /// </summary>
            public byte[] data;

            public SimPropAssetData(AssetData data) :
                base(data)
            {
            }

            protected SimPropAssetData(SerializationInfo info, StreamingContext context) :
                base(info, context)
            {
                data = (byte[])info.GetValue("data", typeof(byte[]));
            }

            public override void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                // Setting the type first is what lets the base GetObjectData accept the call and
                // makes deserialization come back through the SimPropAssetData constructor.
                info.SetType(typeof(SimPropAssetData));
                base.GetObjectData(info, context);

                info.AddValue("data", data);
            }
        }

        [Serializable]
        class TextureAssetData : AssetData
        {
            /// <summary>
            /// Path under the livery root where the converted texture file lives: the asset's
            /// relative virtual path, with a .psd extension when PSD output was chosen.
            /// </summary>
            public string texturePhysicalPath;
            /// <summary>
            /// These three are filled by the converter's ref outputs in CreateFromExisting and
            /// passed back into the converter by Export to restore the texture.
            /// </summary>
            public DDSConverter.Converter.FileType textureFileType;
            public int textureFormat;
            public int textureMipLevels;

            public TextureAssetData(AssetData data) :
                base(data)
            {
            }

            protected TextureAssetData(SerializationInfo info, StreamingContext context) :
                base(info, context)
            {
                texturePhysicalPath = info.GetString("texturePhysicalPath");
                textureFileType = (DDSConverter.Converter.FileType)info.GetValue("textureFileType", typeof(DDSConverter.Converter.FileType));
                textureFormat = info.GetInt32("textureFormat");
                textureMipLevels = info.GetInt32("textureMipLevels");
            }

            public override void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                // As in SimPropAssetData, the type is set before the base call; the four texture
                // fields follow under keys matching the constructor above.
                info.SetType(typeof(TextureAssetData));
                base.GetObjectData(info, context);

                info.AddValue("texturePhysicalPath", texturePhysicalPath);
                info.AddValue("textureFileType", textureFileType);
                info.AddValue("textureFormat", textureFormat);
                info.AddValue("textureMipLevels", textureMipLevels);
            }
        }

        public LiverySettings() : base()
        {
        }

        public override string ToString()
        {
            // Throws KeyNotFoundException when no en-US name is present.
            return "Livery: " + variationName[new System.Globalization.CultureInfo("en-US")];
        }

        /// <summary>
        /// Path of the livery folder relative to the addon root; Export combines it with the addon
        /// root to find the texture files written by CreateFromExisting.
        /// </summary>
        string RelativeRootPath { get; set; }

        [Category("Livery Display Name"), DisplayName("English")]
        public string EnglishVariationName
        {
            get
            {
                return variationName[new System.Globalization.CultureInfo("en-US")];
            }

            set
            {
                // Only the empty string is rejected; null is stored as given.
                if (value == "")
                {
                    throw new Exception("Invalid value");
                }
                variationName[new System.Globalization.CultureInfo("en-US")] = value;
                NeedsToSave = true;
            }
        }

        protected LiverySettings(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            liveryAssetID = (Guid)info.GetValue("LiveryAssetID", typeof(Guid));

            // A stream holding an absolute RootPath is reduced to its last two segments; GetString
            // throws SerializationException when the key is missing, which switches to reading
            // RelativeRootPath. Example: RootPath C:\A\Pack\Liv gives RootPathPart Liv, the
            // substring C:\A\Pack gives AddonNamePart Pack, and the result is Pack\Liv.
            try
            {
                string oldRoot = info.GetString("RootPath");
                var RootPathPart = Path.GetFileNameWithoutExtension(oldRoot);
                var AddonNamePart = Path.GetFileNameWithoutExtension(oldRoot.Substring(0, oldRoot.Length - RootPathPart.Length - 1));
                RelativeRootPath = Path.Combine(AddonNamePart, RootPathPart);
            }
            catch (SerializationException)
            {
                RelativeRootPath = info.GetString("RelativeRootPath");
            }
            // Keys here must match those written by GetObjectData; AssetData entries come back as
            // their derived types through their own constructors.
            variationName = (Dictionary<System.Globalization.CultureInfo, string>)info.GetValue("VariationName", typeof(Dictionary<System.Globalization.CultureInfo, string>));
            assetIDToData = (Dictionary<Guid, AssetData>)info.GetValue("AssetIDToData", typeof(Dictionary<Guid, AssetData>));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(LiverySettings));
            base.GetObjectData(info, context);

            info.AddValue("LiveryAssetID", liveryAssetID);
            // Only RelativeRootPath is written, never RootPath, so reading this data back always
            // takes the fallback branch of the constructor.
            info.AddValue("RelativeRootPath", RelativeRootPath);
            info.AddValue("VariationName", variationName);
            info.AddValue("AssetIDToData", assetIDToData);
        }

        /// <summary>
        /// Builds a livery from the given asset IDs. Requires an en-US entry in variationName and
        /// requires originalLiveryID to end up in the GUID map, which holds when it is one of
        /// selectedAssetIDs. The dictionary passed in is stored by reference. Texture files are
        /// written to disk under addonRootPath and relativeLiveryRootPath during the call;
        /// everything else is kept in memory.
        /// </summary>
        public static LiverySettings CreateFromExisting(string addonRootPath, string relativeLiveryRootPath, Guid originalLiveryID, Dictionary<System.Globalization.CultureInfo, string> variationName, HashSet<Guid> selectedAssetIDs, OutputTextureFormat outputTextureFormat)
        {
            LiverySettings newLivery = new LiverySettings();
            newLivery.RelativeRootPath = relativeLiveryRootPath;
            newLivery.variationName = variationName;
            newLivery.NeedsToSave = true;

            //select assetIDs in selectedAssetTypes and locate their metadata
            IEnumerable<IAssetMetadata> assets = selectedAssetIDs.Select(delegate (Guid x)
            {
                return AssetLocator.Instance.GetAssetMetadata(x);
            });

            //For each asset file, open and load the propertyset into memory
            Dictionary<string, PropertySet> file2set = new Dictionary<string, PropertySet>();
            // The Select query is lazy, so the asset locator is queried again each time assets is
            // enumerated, here and in the write-out loop.
            foreach (IAssetMetadata asset in assets)
            {
                string assetFile = asset.VirtualPath;
                // Every asset, whatever its type, has a companion .meta file that is loaded and
                // later rewritten.
                string metaFile = asset.VirtualPath + ".meta";

                PropertySet set = null;
                // Only these property-set types have their main file parsed; other types, such as
                // DDS textures, contribute just their meta file here.
                if (asset.Type == Asset.ToGuid(Asset.Type.Model) ||
                    asset.Type == Asset.ToGuid(Asset.Type.ModelInst) ||
                    asset.Type == Asset.ToGuid(Asset.Type.Scenery) ||
                    asset.Type == Asset.ToGuid(Asset.Type.SceneryInst) ||
                    asset.Type == Asset.ToGuid(Asset.Type.Livery) ||
                    asset.Type == Asset.ToGuid(Asset.Type.Material))
                {
                    using (Stream file = FileLocator.Instance.OpenFile(assetFile))
                    {
                        // Read fills set through the ref argument and reports failure by returning
                        // false.
                        if (!SimProp.Instance.Read(file, ref set))
                        {
                            throw new Exception("Failed");
                        }
                    }

                    // Add throws if two selected assets share a virtual path.
                    file2set.Add(assetFile, set);

                    if (asset.Type == Asset.ToGuid(Asset.Type.Livery))
                    {
                        // The copied livery shows the new English name, and its unlock description
                        // and script entries are dropped.
                        Property v = set.GetChildProperty(@"Livery\UI\VariationName");
                        v.String = variationName[new System.Globalization.CultureInfo("en-US")];
                        set.RemoveChildProperties(@"Livery\UI\UnlockDescription");
                        set.RemoveChildProperties(@"Livery\UI\UnlockScript");
                    }
                }

                PropertySet metaSet = null;
                using (Stream file = FileLocator.Instance.OpenFile(metaFile))
                {
                    if (!SimProp.Instance.Read(file, ref metaSet))
                    {
                        throw new Exception("Failed");
                    }
                }
                file2set.Add(metaFile, metaSet);
            }

            //Find all guids that need to be remapped
            Dictionary<Guid, Guid> remappedGuids = new Dictionary<Guid, Guid>();
            // First pass maps every GUID referenced in any loaded set to itself, so the lookups in
            // RemapGuids find a key.
            foreach (var fileSet in file2set)
            {
                BuildGuidList(ref remappedGuids, fileSet.Value);
            }

            // Only the selected assets get fresh GUIDs; every other GUID stays an identity entry,
            // which later marks it as an external reference.
            foreach (var assetID in selectedAssetIDs)
            {
                remappedGuids[assetID] = Guid.NewGuid();
            }

            //save the guid of this livery
            newLivery.liveryAssetID = remappedGuids[originalLiveryID];

            //Actually remap the guids
            foreach (var set in file2set)
            {
                // Rewrites all sets in place, so the later WriteToSPB calls emit the new IDs.
                RemapGuids(remappedGuids, set.Value);
            }

            //Update the dependencies
            {
                // Dependencies are the add-on packages owning assets whose GUIDs were not
                // remapped.
                List<DLCDependency> dependencies = new List<DLCDependency>();
                foreach (KeyValuePair<Guid, Guid> remappedGuid in remappedGuids)
                {
                    if (remappedGuid.Key == remappedGuid.Value)
                    {
                        // Identity entries also include localization IDs; any entry with no asset
                        // metadata is skipped.
                        IAssetMetadata asset = AssetLocator.Instance.GetAssetMetadata(remappedGuid.Key);
                        if (asset != null)
                        {
                            var addon = FileLocator.Instance.GetAddonPackageForFile(asset.VirtualPath);
                            // The search on package ID keeps one dependency per package even when
                            // several referenced assets come from it.
                            if (!dependencies.Exists(delegate (DLCDependency x) { return x.ID == addon.ID; }))
                            {
                                dependencies.Add(new DLCDependency(addon.ID, addon.Version, addon.Name, addon.URL));
                            }
                        }
                    }
                }
                newLivery.Dependencies = new System.Collections.ObjectModel.ObservableCollection<DLCDependency>(dependencies);
            }

            //serialize the changed assets and write out the textures
            string fullLiveryPath = Path.Combine(addonRootPath, relativeLiveryRootPath);
            foreach (IAssetMetadata asset in assets)
            {
                string assetFile = asset.VirtualPath;
                string metaFile = asset.VirtualPath + ".meta";

                // Each asset becomes one AssetData: serialized meta plus either raw property-set
                // bytes or a converted texture on disk.
                AssetData data = new AssetData();
                using (System.IO.MemoryStream stream = new MemoryStream())
                {
                    SimProp.Instance.WriteToSPB(file2set[metaFile], stream);
                    data.meta = stream.ToArray();
                }

                string MappingPath = FileLocator.Instance.FindFileEntry(asset.VirtualPath).MappingVirtualPath;
                // Strips the mapping prefix and its separator; a 5-character mapping path drops
                // the first 6 characters of the virtual path.
                data.virtualPath = asset.VirtualPath.Substring(MappingPath.Length + 1);

                if (asset.Type == Asset.ToGuid(Asset.Type.DDSTexture))
                {
                    var textureData = new TextureAssetData(data);

                    textureData.texturePhysicalPath = data.virtualPath;
                    DDSConverter.Converter.FileType NewFileType = DDSConverter.Converter.FileType.Original;
                    if(outputTextureFormat == OutputTextureFormat.PSD) {
                        textureData.texturePhysicalPath = Path.ChangeExtension(textureData.texturePhysicalPath, ".psd");
                        NewFileType = DDSConverter.Converter.FileType.PSD;
                    }

                    using (Stream file = FileLocator.Instance.OpenFile(assetFile))
                    {
                        var filename = Path.Combine(fullLiveryPath, textureData.texturePhysicalPath);
                        // Creates any missing folders; FileMode.Create makes the file or truncates
                        // an existing one.
                        Directory.CreateDirectory(Path.GetDirectoryName(filename));
                        using (var fileStream = System.IO.File.Open(filename, FileMode.Create, FileAccess.Write))
                        {
                            // The ref arguments write the converter's resulting file type, format
                            // and mip count into textureData; Export later passes them back in the
                            // positions that hold NewFileType, 0 and 0 here.
                            DDSConverter.Converter.ConvertTo(file, DDSConverter.Converter.ConversionFlags.Original, NewFileType, 0, 0, -1, -1, ref textureData.textureFileType, ref textureData.textureFormat, ref textureData.textureMipLevels, fileStream);
                        }
                    }

                    data = textureData;
                }
                else
                {
                    var simPropData = new SimPropAssetData(data);
                    using (System.IO.MemoryStream stream = new MemoryStream())
                    {
                        SimProp.Instance.WriteToSPB(file2set[assetFile], stream);
                        simPropData.data = stream.ToArray();
                    }

                    data = simPropData;
                }

                // Stored under the new GUID, which is why Export's lookup of liveryAssetID
                // succeeds when the original livery was selected.
                newLivery.assetIDToData.Add(remappedGuids[asset.ID], data);
            }

            return newLivery;
        }

        static void BuildGuidList(ref Dictionary<Guid, Guid> remappedGuids, PropertySet set)
        {
            // Walks the property tree recursively, collecting GUIDs from string properties named
            // id in any case, from non-empty localization IDs on other string properties, and from
            // asset path properties.
            foreach (Property p in set.ChildProperties)
            {
                if (p.Type == Type.String)
                {
                    if (p.Name.Equals("id", StringComparison.CurrentCultureIgnoreCase))
                    {
                        Guid guid;
                        // Strings that do not parse as GUIDs are ignored.
                        if (Guid.TryParse(p.String, out guid))
                        {
                            // Indexer assignment rather than Add, so a GUID seen in several files
                            // causes no error.
                            remappedGuids[guid] = guid;
                        }
                    }
                    else if (p.LocalizationID != Guid.Empty)
                    {
                        remappedGuids[p.LocalizationID] = p.LocalizationID;
                    }
                }
                else if (p.Type == Type.AssetPath)
                {
                    remappedGuids[p.Guid] = p.Guid;
                }
            }

            foreach (PropertySet p in set.ChildSets)
            {
                BuildGuidList(ref remappedGuids, p);
            }
        }

        static void RemapGuids(Dictionary<Guid, Guid> remappedGuids, PropertySet set)
        {
            foreach (Property p in set.ChildProperties)
            {
                // Matches BuildGuidList's conditions for id strings and asset paths, so every
                // lookup hits a collected key; localization IDs are left unchanged.
                if (p.Type == Type.String && p.Name.Equals("id", StringComparison.CurrentCultureIgnoreCase))
                {
                    Guid guid;
                    if (Guid.TryParse(p.String, out guid))
                    {
                        // Writes the GUID in braces with uppercase hex, whatever format the
                        // original text used.
                        p.String = "{" + remappedGuids[guid].ToString().ToUpper() + "}";
                    }
                }
                else if (p.Type == Type.AssetPath)
                {
                    p.Guid = remappedGuids[p.Guid];
                }
            }

            foreach (PropertySet p in set.ChildSets)
            {
                RemapGuids(remappedGuids, p);
            }
        }


        /// <summary>
        /// Adds the livery to the zip under a free Livery_N folder and returns true when done.
        /// Throws ArgumentNullException for a null zip.
        /// </summary>
        public override bool Export(string addonRootPath, ZipFile file)
        {
            int liveryIndex = 0;
            if (file == null)
            {
                throw new ArgumentNullException();
            }

            //find Livery directory
            // This throws if the livery's own id is not among the stored assets.
            AssetData liveryAssetData = assetIDToData[liveryAssetID];
            string livDir = Path.GetDirectoryName(liveryAssetData.virtualPath);

            // Cuts the directory before the livery folder and its separator:
            // Vehicles/Car/Liveries/Livery_3 becomes Vehicles/Car/Liveries.
            int liveryPathIndex = livDir.IndexOf("livery_", StringComparison.CurrentCultureIgnoreCase);
            if (liveryPathIndex >= 0)
            {
                livDir = livDir.Substring(0, liveryPathIndex - 1);
            }

            //find an index i such that VEHICLE_Example/VehicleObjects/LiveriesLivery_i does not exist
            for (int i = 0; i < 100; i++)
            {
                // Zip entry names use forward slashes, so backslashes are converted before
                // matching.
                string liveryPath = Path.Combine(livDir, "Livery_" + i).Replace("\\", "/");
                // A case-insensitive substring match against every entry, so an entry under
                // Livery_10 also counts Livery_1 as taken. If all 100 indices are taken,
                // liveryIndex stays 0.
                ZipEntry existingLivery = file.Entries.FirstOrDefault(x => x.FileName.IndexOf(liveryPath, StringComparison.CurrentCultureIgnoreCase) >= 0);
                if (existingLivery == null)
                {
                    liveryIndex = i;
                    break;
                }
            }

            foreach (var assetInfo in assetIDToData)
            {
                // Every livery_ plus digits segment in the stored path is renamed to the chosen
                // index: .../Livery_3/body.dds with index 5 becomes .../Livery_5/body.dds.
                var data = assetInfo.Value;

                //build path
                string fileName = System.Text.RegularExpressions.Regex.Replace(data.virtualPath, "livery_[0-9]+", "Livery_" + liveryIndex, RegexOptions.IgnoreCase);

                file.AddEntry(fileName + ".meta", data.meta);

                // A stored entry normally matches one of these casts; anything else is rejected
                // below.
                TextureAssetData textureData = data as TextureAssetData;
                SimPropAssetData simPropData = data as SimPropAssetData;

                if (textureData != null)
                {
                    // Reads the file written by CreateFromExisting under the addon root and
                    // RelativeRootPath, so that folder must still hold it.
                    using (FileStream stream = File.OpenRead(Path.Combine(addonRootPath, RelativeRootPath, textureData.texturePhysicalPath)))
                    {
                        MemoryStream ms = new MemoryStream();
                        DDSConverter.Converter.FileType textureFileType = DDSConverter.Converter.FileType.Original;
                        int textureFormat = 0;
                        int textureMipLevels = 0;
                        // Converts using the stored type, format and mip count; the ref outputs
                        // here are discarded.
                        DDSConverter.Converter.ConvertTo(stream, DDSConverter.Converter.ConversionFlags.Original, textureData.textureFileType, textureData.textureFormat, textureData.textureMipLevels, -1, -1, ref textureFileType, ref textureFormat, ref textureMipLevels, ms);
                        // Rewinds the buffer so the entry's content starts at its first byte.
                        ms.Seek(0, SeekOrigin.Begin);
                        file.AddEntry(fileName, ms);
                    }
                }
                else if (simPropData != null)
                {
                    file.AddEntry(fileName, simPropData.data);
                }
                else
                {
                    throw new Exception("Unknown asset data type");
                }
            }

            return true;
        }
    }
}
