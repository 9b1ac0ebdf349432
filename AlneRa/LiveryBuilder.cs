using AlneRa.SimProp;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace AlneRa
{
    public static class LiveryBuilder
    {
        /// <summary>
        /// Uses the selected assets as the base to create a new livery package to safely modify.
        /// </summary>
        public static async Task CreateFromExistingAsync(string addonRootPath, string relativeLiveryRootPath, Guid originalLiveryID, Dictionary<CultureInfo, string> variationName, HashSet<Guid> selectedAssetIDs, OutputTextureFormat outputTextureFormat, Action<double> progress)
        {
            // Relative paths resolved against this root decide both the output location and which
            // Livery_N folders already exist.
            string fullLiveryRootPath = Path.Combine(addonRootPath, relativeLiveryRootPath);
            progress(0);

            // The query is lazy, so each loop below calls GetAssetMetadata again for every
            // selected ID.
            IEnumerable<IAssetMetadata> selectedAssetMetadatas = selectedAssetIDs.Select(x => AssetLocator.Instance.GetAssetMetadata(x));

            #region Metadata Setup

            // Pull any properties that are to be modified - this includes .xml, .commonbin and .meta
            string liveryDescriptionFilePath = "";

            // Keys are virtual paths, both the asset file and its ".meta". Add throws if two
            // selected assets share a path.
            Dictionary<string, PropertySet> assetMetadataFiles = new Dictionary<string, PropertySet>();
            foreach (IAssetMetadata metadata in selectedAssetMetadatas)
            {
                string assetFilePath = metadata.VirtualPath;
                string assetMetadataFilePath = metadata.VirtualPath + ".meta";

                // .xml/.commonbin Asset Metadata
                if (metadata.Type == Asset.ToGuid(Asset.Type.Aircraft) ||
                    metadata.Type == Asset.ToGuid(Asset.Type.Livery) ||
                    metadata.Type == Asset.ToGuid(Asset.Type.Material) ||
                    metadata.Type == Asset.ToGuid(Asset.Type.MaterialVariation) ||
                    metadata.Type == Asset.ToGuid(Asset.Type.Model) ||
                    metadata.Type == Asset.ToGuid(Asset.Type.Paint) ||
                    metadata.Type == Asset.ToGuid(Asset.Type.Submodel) ||
                    metadata.Type == Asset.ToGuid(Asset.Type.Visual))
                {
                    PropertySet assetMetadata;
                    // Load in each asset's metadata file.
                    using (Stream stream = FileLocator.Instance.OpenFile(assetFilePath))
                    {
                        assetMetadata = PropertySet.Load(null, stream);
                    }
                    assetMetadataFiles.Add(assetFilePath, assetMetadata);

                    // If we're dealing with a livery, keep track of this for modification later!
                    if (metadata.Type == Asset.ToGuid(Asset.Type.Livery))
                    {
                        // If several liveries are selected, the last one enumerated decides the
                        // folder search below.
                        liveryDescriptionFilePath = metadata.VirtualPath;
                        // Only the en-US name is written, and the indexer throws if variationName
                        // has no en-US entry.
                        assetMetadata.GetChildProperty(@"Livery\UI\VariationName").String = variationName[new CultureInfo("en-US")];

                        // Here we want to get rid of anything that might potentially be holding us back right now

                        assetMetadata.RemoveChildProperties(@"Livery\UI\UnlockDescription");
                        assetMetadata.RemoveChildProperties(@"Livery\UI\UnlockScript");
                    }
                }

                // Meta Metadata
                {
                    PropertySet metaMetadata;
                    // For all asset file types we load in their .meta file since we'll be able to add new assets after the first one that we've created.
                    using (Stream stream = FileLocator.Instance.OpenFile(assetMetadataFilePath))
                    {
                        metaMetadata = PropertySet.Load(null, stream);
                    }
                    assetMetadataFiles.Add(assetMetadataFilePath, metaMetadata);
                }
            }

            #endregion

            #region ID Remapping

            // First pass - build list of the remapped GUIDs.
            Dictionary<Guid, Guid> remappedGuids = new Dictionary<Guid, Guid>();
            foreach (var assetMetadataFile in assetMetadataFiles)
            {
                // Every GUID found is first mapped to itself, so RemapGuids can index the
                // dictionary without missing keys and unselected references keep their value.
                BuildGuidList(ref remappedGuids, assetMetadataFile.Value);
            }

            // Update any GUIDs - this will either be the pre-determined IDs inside of the remappedGuids dict, or a newly generated ID if it doesn't exist already.
            foreach (Guid selectedAssetID in selectedAssetIDs)
            {
                // This must run after the identity pass so selected assets get new IDs. An ID seen
                // nowhere in the files still gets an entry.
                remappedGuids[selectedAssetID] = Guid.NewGuid();
            }

            // Iterate over everything and update the GUIDs that have new mappings.
            foreach (var assetMetadataFile in assetMetadataFiles)
            {
                // Only "id" strings and Guid-typed properties are rewritten. Localization IDs are
                // collected above but left as they are.
                RemapGuids(remappedGuids, assetMetadataFile.Value);
            }

            #endregion

            #region Determine Relative, Absolute Livery Paths

            long liveryIndex = 0;

            // We need to find a new livery index - so iterate from "Livery_0" all the way "Livery_<some limit, e.g. 100>" to see if
            // the directory exists. If it does, skip.

            string relativeExistingLiveryPath = liveryDescriptionFilePath;

            // Lop off anything before the containing VFS directory
            // This is what makes it relative, as the VFS directories have no absolute paths.
            string mappingVirtualPath = FileLocator.Instance.FindFileEntry(relativeExistingLiveryPath).MappingVirtualPath;
            // The +1 also drops the separator after the mapping path, so a mapping path of 8
            // characters removes the first 9.
            relativeExistingLiveryPath = relativeExistingLiveryPath.Substring(mappingVirtualPath.Length + 1).Replace('\\', Path.DirectorySeparatorChar);
            // Remove asset specific filenames (e.g. aircraft.xml, livery.xml, etc)
            relativeExistingLiveryPath = Path.GetDirectoryName(relativeExistingLiveryPath);
            // Trim off any existing livery directory trees
            int liveryPathIndex = relativeExistingLiveryPath.IndexOf("livery_", StringComparison.OrdinalIgnoreCase);
            if (liveryPathIndex >= 0)
            {
                // The -1 drops the separator before "livery_". This requires "livery_" not to
                // start the path, since a length of -1 makes Substring throw.
                relativeExistingLiveryPath = relativeExistingLiveryPath.Substring(0, liveryPathIndex - 1);
            }
            // This is what we want to use for the new path

            for (liveryIndex = 0; liveryIndex < 100; liveryIndex++)
            {
                string testLiveryPath = Path.Combine(relativeExistingLiveryPath, "Livery_" + liveryIndex).Replace("\\", "/");
                if (!Directory.Exists(Path.Combine(fullLiveryRootPath, testLiveryPath)))
                {
                    break;
                }
            }

            #endregion

            progress(0.1);

            #region Asset Commitment

            // Iterate over each and commit it to disk
            HashSet<Task<string>> tasks = new HashSet<Task<string>>();
            Dictionary<Task<string>, Tuple<PropertySet, Stream, Stream>> taskStreams = new Dictionary<Task<string>, Tuple<PropertySet, Stream, Stream>>();
            foreach (IAssetMetadata metadata in selectedAssetMetadatas)
            {
                string assetFilePath = metadata.VirtualPath;
                string assetMetadataFilePath = metadata.VirtualPath + ".meta";

                // This "in context" asset path doesn't include any directory roots. This allows us to replace asset containing directories but leave livery informative paths in tact.
                string inContextAssetPath = metadata.VirtualPath;

                // Lop off anything before the containing VFS directory
                // This is what makes it relative, as the VFS directories have no absolute paths.
                string parentMappingVirtualPath = FileLocator.Instance.FindFileEntry(metadata.VirtualPath).MappingVirtualPath;
                inContextAssetPath = inContextAssetPath.Substring(parentMappingVirtualPath.Length + 1).Replace('\\', Path.DirectorySeparatorChar);
                // Modify the directory to be the new livery
                inContextAssetPath = Regex.Replace(inContextAssetPath, @"livery_[0-9]+", "Livery_" + liveryIndex, RegexOptions.IgnoreCase);
                // We now have our "in context" asset path. We can join this onto any of the containing addon directories to update them to the new livery!

                string absoluteAssetPath = Path.Combine(fullLiveryRootPath, inContextAssetPath);

                // Texture files are written only after conversion, but their folder must exist by
                // then too.
                Directory.CreateDirectory(Path.GetDirectoryName(absoluteAssetPath));

                if (metadata.Type == Asset.ToGuid(Asset.Type.Texture))
                {
                    Stream textureSourceStream = FileLocator.Instance.OpenFile(assetFilePath);
                    MemoryStream targetMemoryStream = new MemoryStream();
                    // The source and target streams stay open until the task completes. They are
                    // disposed in the loop below.
                    Task<string> convertTask = TextureAsset.ConvertToOutputFormatAsync(textureSourceStream, outputTextureFormat, DDSConverter.DDSConverter.ConversionFlags.None, absoluteAssetPath, -1, -1, targetMemoryStream);
                    tasks.Add(convertTask);
                    // Textures are not in the type list above, so only their ".meta" set was
                    // loaded. That is the one kept for this task.
                    taskStreams[convertTask] = new Tuple<PropertySet, Stream, Stream>(assetMetadataFiles[assetMetadataFilePath], textureSourceStream, targetMemoryStream);
                }
                else
                {
                    // Non-texture assets are saved in the default extension for their type, with
                    // the ".meta" beside them.
                    absoluteAssetPath = Path.ChangeExtension(absoluteAssetPath, Asset.GetDefaultFileExtension(Asset.ToAssetType(metadata.Type)));
                    using (FileStream fs = File.Open(absoluteAssetPath, FileMode.Create, FileAccess.Write))
                    {
                        // Assets of types outside the list above were not loaded, so their file
                        // is copied as it is.
                        if (assetMetadataFiles.ContainsKey(assetFilePath))
                        {
                            assetMetadataFiles[assetFilePath].Save(fs, Format.XML);
                        }
                        else
                        {
                            using (Stream source = FileLocator.Instance.OpenFile(assetFilePath))
                            {
                                source.CopyTo(fs);
                            }
                        }
                    }
                    using (FileStream fs = File.Open(absoluteAssetPath + ".meta", FileMode.Create, FileAccess.Write))
                    {
                        assetMetadataFiles[assetMetadataFilePath].Save(fs, Format.XML);
                    }
                }
            }

            #endregion

            #region Task Stream Management

            // As each task completes, finalise the file getting written to disk and complete that streams' task. This keeps the GUI responsive
            // and keeps us from taking too long getting all data committed to disk.

            double currentProgress = 0.2;
            // With no textures this divides by zero, but the loop below never runs. Progress moves
            // from 0.2 towards 0.95. With 3 textures it reports 0.2, 0.45 and 0.7, because it
            // reports before each wait.
            double progressPerTask = 0.75 / tasks.Count;

            while (tasks.Count > 0)
            {
                progress(currentProgress);

                Task<string> completedTask = await Task.WhenAny(tasks);
                Tuple<PropertySet, Stream, Stream> currentTaskStreams = taskStreams[completedTask];
                // The converter returns the path to write. A faulted conversion rethrows here as
                // an AggregateException.
                string writePath = completedTask.Result;

                // Rewind so the copy starts at the first converted byte wherever the converter
                // left the position.
                currentTaskStreams.Item3.Seek(0, SeekOrigin.Begin);
                using (FileStream fs = File.Open(writePath, FileMode.Create, FileAccess.Write))
                {
                    currentTaskStreams.Item3.CopyTo(fs);
                }
                using (FileStream fs = File.Open(writePath + ".meta", FileMode.Create, FileAccess.Write))
                {
                    currentTaskStreams.Item1.Save(fs, Format.XML);
                }
                currentTaskStreams.Item2.Dispose();
                currentTaskStreams.Item3.Dispose();
                // Both removals are needed so WhenAny never returns an already handled task and
                // the loop ends.
                taskStreams.Remove(completedTask);
                tasks.Remove(completedTask);
                currentProgress += progressPerTask;
            }

            #endregion
        }

        /// <summary>
        /// Builds a set of GUIDs from the current PropertySet. This will be used to remap GUIDs when exporting the new asset.
        /// </summary>
        private static void BuildGuidList(ref Dictionary<Guid, Guid> remappedGuids, PropertySet set)
        {
            foreach (Property property in set.ChildProperties)
            {
                // Deal with GeometryLink references.
                if (property.Type == SimProp.Type.String)
                {
                    // Deals with asset IDs that might not reflect other links in other file that overlay with these IDs.
                    if (property.Name.Equals("id", StringComparison.OrdinalIgnoreCase))
                    {
                        // Only strings named "id" that parse as a GUID are collected. Braced and
                        // unbraced forms both parse.
                        if (Guid.TryParse(property.String, out Guid propertyGuid))
                        {
                            remappedGuids[propertyGuid] = propertyGuid;
                        }
                    }
                    // Deals with localization names that overlap with default geometry or asset ids. The early method above deals with geometry lining. Here we assume no geometry linking can go on.
                    else if (property.LocalizationId != Guid.Empty)
                    {
                        remappedGuids[property.LocalizationId] = property.LocalizationId;
                    }
                }
                // Deals with just asset IDs
                else if (property.Type == SimProp.Type.Guid)
                {
                    // Identity entries only, so this never replaces a mapping already set for the
                    // same GUID.
                    remappedGuids[property.Guid] = property.Guid;
                }
            }
            foreach (PropertySet childSet in set.ChildSets)
            {
                BuildGuidList(ref remappedGuids, childSet);
            }
        }

        /// <summary>
        /// Iterates over the PropertySet and updates all GUIDs to be new (a new value isn't written if it isn't to be updated)
        /// </summary>
        private static void RemapGuids(Dictionary<Guid, Guid> remappedGuids, PropertySet set)
        {
            foreach (Property property in set.ChildProperties)
            {
                // Deal with GeometryLink references.
                if (property.Type == SimProp.Type.String)
                {
                    // Deals with asset IDs that might not reflect other links in other file that overlay with these IDs.
                    if (property.Name.Equals("id", StringComparison.OrdinalIgnoreCase))
                    {
                        if (Guid.TryParse(property.String, out Guid propertyGuid))
                        {
                            // Written back in braced upper-case form, e.g. "{0A1B...}", whatever
                            // the original formatting was.
                            property.String = "{" + remappedGuids[propertyGuid].ToString().ToUpper() + "}";
                        }
                    }
                }
                // Deals with asset IDs that might be overlaid by other strings (e.g. GeometryLinks)
                else if (property.Type == SimProp.Type.Guid)
                {
                    // The indexer throws if a GUID was not collected by BuildGuidList, so both
                    // methods must walk the same properties.
                    property.Guid = remappedGuids[property.Guid];
                }
            }
            foreach (PropertySet childSet in set.ChildSets)
            {
                RemapGuids(remappedGuids, childSet);
            }
        }
    }
}
