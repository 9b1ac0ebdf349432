using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace AlneRa
{
    /// <summary>
    /// Singleton that maps asset type IDs to factories, caches loaded assets weakly and queues
    /// callbacks for assets still loading.
    /// </summary>
    public class AssetManager
    {
        private struct Factory {
            internal Type type;
            internal IAssetFactory factory;
        }

        #region Singleton
        /// <summary>
        /// Whether the singleton has been fully initialized.
        /// </summary>
        static bool initialized = false;
        /// <summary>
        /// The singleton instance of AssetManager.
        /// </summary>
        static readonly AssetManager instance = new AssetManager();
        
        /// <summary>
        /// Private constructor for the AssetManager class.
        /// </summary>
        AssetManager()
        {
        }
        
        /// <summary>
        /// Synchronously accuire the instance of the AssetManager and initialize it.
        /// </summary>
        public static AssetManager Instance
        {
            get
            {
                // The flag is checked without a lock; Initialize re-checks it under its lock, so
                // concurrent first calls register the factories only once.
                if (!initialized)
                {
                    instance.Initialize();
                }
                return instance;
            }
        }
        
        /// <summary>
        /// Asynchronously accuire the instance of the AssetManager and initialize it.
        /// </summary>
        /// <returns>A task - whose result is the instance, which will be present after the task completes.</returns>
        public static async Task<AssetManager> GetInstanceAsync()
        {
            if (!initialized)
            {
                await instance.InitializeAsync();
            }
            return instance;
        }
        #endregion
        
        /// <summary>
        /// Synchronously initialize the AssetManager.
        /// </summary>
        void Initialize()
        {
            // Locks on the instance rather than thisLock, so initialization and asset requests do
            // not exclude each other.
            lock (this)
            {
                if (initialized)
                {
                    return;
                }
                loadedAssets = new Dictionary<Guid, WeakReference>();
                loadingAssets = new Dictionary<Guid, List<Action<IAsset>>>();
                factories = new Dictionary<Guid, Factory>();
                // A refresh of the file locator may have changed any asset's file, so assets are
                // loaded from their files again after it.
                FileLocator.Instance.Refreshed += (sender, args) => { lock (thisLock) loadedAssets.Clear(); };
                
                // Find and register all available factory types
                var factoryClasses = AppDomain
                    .CurrentDomain
                    .GetAssemblies()
                    .SelectMany(a => LoadableTypes(a), (a, t) => new {a, t})
                    .Select(a => new {type = a.t, attributes = a.t.GetCustomAttributes(typeof(AssetFactoryAttribute), true)})
                    .Where(a => a.attributes != null && a.attributes.Length != 0)
                    .Select(a => new {type = a.type, attributes = a.attributes.Cast<AssetFactoryAttribute>()})
                    .ToList();
                foreach (var factory in factoryClasses)
                {
                    foreach (var attribute in factory.attributes)
                    {
                        // Each attribute creates its own factory instance. A later registration
                        // for the same asset ID silently replaces an earlier one, in assembly and
                        // type enumeration order.
                        RegisterFactory(attribute.AssetId, attribute.AssetType, (IAssetFactory)Activator.CreateInstance(factory.type));
                    }
                }
                
                // Set last so no caller sees the manager as ready before all three dictionaries
                // exist and the factories are registered.
                initialized = true;
            }
            
        }
        
        /// <summary>
        /// The types of an assembly that load. Where some need an assembly that is missing (such as
        /// WPF's under Mono), the others are still searched for factories.
        /// </summary>
        static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        /// <summary>
        /// Asynchronously initialize the AssetManager.
        /// </summary>
        async Task InitializeAsync()
        {
            var tcs = new TaskCompletionSource<bool>();

            // The locator is initialized first because GetAsset later reads AssetLocator.Instance.
            await AssetLocator.GetInstanceAsync();
            // Reflection over every loaded assembly runs on the thread pool so the awaiting caller
            // is not blocked; its failure faults the awaited task.
            Task.Run(() => {
                try
                {
                    Initialize();
                    tcs.SetResult(true);
                }
                catch (Exception e)
                {
                    tcs.SetException(e);
                }
            });
            
            await tcs.Task;
        }

        internal void RegisterFactory(Guid typeID, Type type, IAssetFactory factory)
        {
            // Rejects any registration whose asset type does not implement IAsset; the exception
            // escapes Initialize, leaving the manager uninitialized.
            if (!typeof(IAsset).IsAssignableFrom(type))
            {
                throw new Exception("Invalid type for factory, must derive from IAsset");
            }
            factories[typeID] = new Factory { type = type, factory = factory };
        }

        /// <summary>
        /// Asynchronously load an asset using the AssetManager.
        /// </summary>
        /// <param name="id">The ID of the asset to be loaded.</param>
        /// <typeparam name="T">The type of the asset being loaded.</typeparam>
        /// <returns>The task that will load the asset, whose result is the loaded asset.</returns>
        public static async Task<T> GetAssetAsync<T>(Guid id)
        where T : IAsset
        {
            var manager = await GetInstanceAsync();
            
            var tcs = new TaskCompletionSource<T>();
            // The callback may run synchronously on a cache hit or later on the factory's thread;
            // either way the task completes once.
            manager.GetAsset<T>(id, (asset) => { tcs.SetResult(asset); });
            return await tcs.Task;
        }
        
        /// <summary>
        /// Asynchronously load an asset using the AssetManager.
        /// </summary>
        /// <param name="id">The ID of the asset to be loaded.</param>
        /// <param name="action">The action to be taken once the asset has been loaded.</param>
        public void GetAsset<T>(Guid id, Action<T> action)
        where T : IAsset
        {
            lock (thisLock)
            {
                // If the asset has already been loaded, return it.
                WeakReference weakRef;
                object target = null;
                // A cached entry whose target has been collected falls through and the asset is
                // loaded again. The target is read once, so a collection cannot null it later on.
                if (loadedAssets.TryGetValue(id, out weakRef) && weakRef != null && (target = weakRef.Target) != null)
                {
                    if (!(target is T))
                    {
                        throw new InvalidAssetReferenceException(id,
                                                                 AssetReference<T>.GetExpectedAssetTypeId(),
                                                                 (target as IAsset).MetaData.Type);
                    }
                    action((T)target);
                    return;
                }
                
                // Retrieve the metadata
                var metadata = AssetLocator.Instance.GetAssetMetadata(id);
                
                // If the metadata couldn't be found, it isn't a known asset ID
                if (metadata == null)
                {
                    throw new MissingAssetReferenceException(id, typeof(T) == typeof(IAsset) ? Guid.Empty : AssetReference<T>.GetExpectedAssetTypeId());
                }
                
                // The asset type ID from the metadata selects the factory; an unregistered type
                // throws KeyNotFoundException.
                Factory factory = factories[metadata.Type];
                
                // Ensure the asset type is the type we're trying to load, one it derives from, or IAsset itself
                if (typeof(T).IsAssignableFrom(factory.type))
                {
                    // If an asset is currently being loaded, add the passed action to the loading list, to be executed once the asset is loaded.
                    // Joined only after the type check, so a request of a mismatched T is refused like
                    // a new one.
                    if (loadingAssets.ContainsKey(id))
                    {
                        loadingAssets[id].Add((asset) => { action((T)asset); });
                        return;
                    }
                    // Start loading the asset
                    loadingAssets.Add(id, new List<Action<IAsset>> { (asset) => { action((T)asset); } });
                    // The factory may call back synchronously or later; the callback takes
                    // thisLock, which is reentrant on the same thread, so both work.
                    try
                    {
                        factory.factory.Create(id, (asset) =>
                        {
                            lock (this.thisLock)
                            {
                                // Only a weak reference is kept, so callers must hold the asset
                                // themselves to keep it cached.
                                loadedAssets[id] = new WeakReference(asset);
                                var callbacks = loadingAssets[id];
                                // Removed before the callbacks run, so one that throws leaves no
                                // entry for later requests to join; removal happens under the
                                // same lock.
                                loadingAssets.Remove(id);
                                foreach (var item in callbacks)
                                {
                                    item(asset);
                                }
                            }
                        });
                    }
                    catch
                    {
                        // A factory that throws leaves no entry for later requests to join.
                        loadingAssets.Remove(id);
                        throw;
                    }
                }
                else
                {
                    throw new InvalidAssetReferenceException(id, AssetReference<T>.GetExpectedAssetTypeId(), metadata.Type);
                }
            }
        }

        Dictionary<Guid, WeakReference> loadedAssets;
        Dictionary<Guid, List<Action<IAsset>>> loadingAssets;
        Dictionary<Guid, Factory> factories;
        object thisLock = new object();
    }
}
