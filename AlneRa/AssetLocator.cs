/*
 * Keeps one shared, lazily initialized index of asset metadata built from every "*.meta" file that
 * FileLocator can enumerate, and answers lookups by id, by type and by path prefix. The first use
 * of Instance or GetInstanceAsync subscribes to FileLocator refreshes and runs an initial scan.
 * Each refresh rebuilds both maps from scratch. Every read and rebuild locks the same instance, so
 * a lookup never sees a half-built map from a concurrent rebuild.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace AlneRa
{
    public class AssetLocator
    {
        /// <summary>
        /// Set only after the first scan has finished, so callers that see it true get a populated
        /// index.
        /// </summary>
        static bool initialized = false;
        private static readonly AssetLocator instance = new AssetLocator();

        /// <summary>
        /// Metadata keyed by asset id; replaced together with the type map on each refresh.
        /// </summary>
        Dictionary<Guid, IAssetMetadata> idToMetadata;
        /// <summary>
        /// Asset type id to the ids of that type, in the order their meta files were enumerated.
        /// </summary>
        Dictionary<Guid, List<Guid>> typeToMetadataIDList;

        AssetLocator()
        {
        }

        public static AssetLocator Instance
        {
            get
            {
                if (!initialized)
                    instance.Initialize();
                return instance; 
            }
        }

        public static async Task<AssetLocator> GetInstanceAsync()
        {
            if (!initialized)
                await instance.InitializeAsync();
            return instance;
        }

        void Initialize()
        {
            lock (this)
            {
                // Second check under the lock: two threads may both see initialized false, and
                // without it the handler would be subscribed twice.
                if (initialized)
                    return;
                FileLocator.Instance.Refreshed += OnFileLocatorRefresh;
                OnFileLocatorRefresh(this, EventArgs.Empty);
                initialized = true;
            }
        }

        async Task InitializeAsync()
        {
            var tcs = new TaskCompletionSource<bool>();
            await FileLocator.GetInstanceAsync();
            // Initialize runs on a worker thread so the blocking lock and file scan stay off the
            // caller's thread; its failure faults the awaited task.
            Task.Run(() => { try { Initialize(); tcs.SetResult(true); } catch (Exception e) { tcs.SetException(e); } });
            await tcs.Task;
        }

        void OnFileLocatorRefresh(object sender, EventArgs args)
        {
            lock (this)
            {
                // Fresh maps on every refresh, so assets whose meta files were removed drop out of
                // the index.
                idToMetadata = new Dictionary<Guid, IAssetMetadata>();
                typeToMetadataIDList = new Dictionary<Guid, List<Guid>>();
                FileLocator.Instance.EnumerateFiles("*.meta", fe =>
                {
                    AssetMetadata m = new AssetMetadata();
                    using (var stream = FileLocator.Instance.OpenFile(fe))
                    {
                        // Strips the final extension to give the asset's own path, e.g. a meta
                        // file "rock.png.meta" in "Textures" yields "Textures" joined with
                        // "rock.png".
                        string virtualPath = Path.Combine(Path.GetDirectoryName(fe.VirtualPath),
                                                          Path.GetFileNameWithoutExtension(fe.VirtualPath));
                        try
                        {
                            m.Load(stream, virtualPath);
                        }
                        catch (Exception ex)
                        {
                            // Wraps any parse or type failure, keeping the original as the inner
                            // exception.
                            throw new Exception("Failed to parse meta file", ex);
                        }
                    }
                    // For duplicate ids the first meta file enumerated wins and later ones are
                    // ignored in both maps.
                    if (!idToMetadata.ContainsKey(m.id))
                    {
                        if (!typeToMetadataIDList.ContainsKey(m.type))
                            typeToMetadataIDList[m.type] = new List<Guid>();
                        typeToMetadataIDList[m.type].Add(m.id);
                        idToMetadata[m.id] = m;
                    }
                });
            }
        }

        /// <summary>
        /// Each async lookup first waits for initialization, then runs the locking lookup on the
        /// thread pool.
        /// </summary>
        public static async Task<IEnumerable<IAssetMetadata>> FindAssetMetadatasAsync(string virtualPath)
        {
            var instance = await GetInstanceAsync();
            return await Task.Run(() => instance.FindAssetMetadatas(virtualPath));
        }

        public static async Task<IAssetMetadata> GetAssetMetadataAsync(Guid id)
        {
            var instance = await GetInstanceAsync();
            return await Task.Run(() => instance.GetAssetMetadata(id));
        }

        public static async Task<IEnumerable<IAssetMetadata>> GetAssetMetadatasByTypeAsync(Guid typeID)
        {
            var instance = await GetInstanceAsync();
            return await Task.Run(() => instance.GetAssetMetadatasByType(typeID));
        }

        public IEnumerable<IAssetMetadata> FindAssetMetadatas(string virtualPath )
        {
            List<IAssetMetadata> matches = new List<IAssetMetadata>();
            lock (this)
            {
                foreach (var entry in idToMetadata)
                {
                    // Case-insensitive prefix match over the first virtualPath.Length characters,
                    // e.g. "textures" matches "Textures/rock.png".
                    if (string.Compare(virtualPath, 0, entry.Value.VirtualPath, 0, virtualPath.Length, true) == 0)
                    {
                        matches.Add(entry.Value);
                    }

                }
                
            }

            // The list is built inside the lock, so later refreshes do not change it.
            return matches;
        }

        public IAssetMetadata GetAssetMetadata(Guid id)
        {
            lock (this)
            {
                // Returns null rather than throwing for an unknown id.
                return idToMetadata.TryGetValue(id, out IAssetMetadata metadata) ? metadata : null;
            }
        }

        public IEnumerable<IAssetMetadata> GetAssetMetadatasByType(Guid typeID)
        {
            lock (this)
            {
                // A detached list, read under the lock, so a later refresh cannot change it.
                if (typeToMetadataIDList.ContainsKey(typeID))
                    return typeToMetadataIDList[typeID].Select(x => idToMetadata[x]).ToList();
                return new List<IAssetMetadata>();
            }
        }
    }
}
