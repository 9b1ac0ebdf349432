/*
 * Builds an asset's dependency tree on a thread-pool thread, then passes the root and every loaded
 * node, keyed by asset ID, to a callback. The recursion loads each asset synchronously and then
 * walks its direct dependencies. A node is registered before its dependencies are visited, so
 * shared dependencies and cycles reuse one node instead of being rebuilt.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace AlneRa
{
    public class TAssetDependencyTreeNode<T> where T : TAssetDependencyTreeNode<T>, new()
    {
        public IAssetMetadata AssetMetadata { get; private set; }
        private List<T> dependencies;

        public IEnumerable<T> Dependencies
        {
            get
            {
                return dependencies;
            }
        }

        public TAssetDependencyTreeNode ()  {
            dependencies = new List<T>();
        }

        public class NodeCollection : KeyedCollection<Guid, T> {
            public NodeCollection() { }
            /// <summary>
            /// Keys by asset ID, so the Contains and indexer calls on dependency IDs below find
            /// nodes already built.
            /// </summary>
            protected override Guid GetKeyForItem (T item) {
                return item.AssetMetadata.ID;
            }
        }

        public static void BuildTreeForAsset(Guid assetID, Action<T, NodeCollection> action)
        {
            // The callback runs on this pool thread, not on the caller's thread.
            ThreadPool.QueueUserWorkItem(state => {
                var nodes = new NodeCollection();
                var root = BuildTreeForAsset(AssetLocator.Instance.GetAssetMetadata(assetID), ref nodes);
                action(root, nodes);
            });
        }

        private static T BuildTreeForAsset (IAssetMetadata meta, ref NodeCollection nodes) {
            if (meta == null) {
                return null;
            }
            var ret = new T();
            ret.AssetMetadata = meta;
            // Assets of type FDk become leaf nodes: they are not loaded, get no dependencies and
            // are never added to the collection.
            if (meta.Type != Asset.ToGuid(Asset.Type.FDk)) {
                // If loading or walking throws, the node is still returned, keeping only the
                // dependencies added before the failure.
                try
                {
                    var complete = new AutoResetEvent(false);
                    IAsset thisAsset = null;
                    AssetManager.Instance.GetAsset<IAsset>(meta.ID, (asset) => {
                        thisAsset = asset;
                        complete.Set();
                    });
                    // Blocks until the asset manager's callback supplies the asset.
                    complete.WaitOne();
                    complete.Dispose();
                    nodes.Add(ret);

                    foreach (var dependencyID in thisAsset.DirectDependencies)
                    {
                        if (nodes.Contains(dependencyID))
                        {
                            ret.dependencies.Add(nodes[dependencyID]);
                        }
                        else
                        {
                            var child = BuildTreeForAsset (AssetLocator.Instance.GetAssetMetadata(dependencyID), ref nodes);
                            // A null child means no metadata was found for that ID, so the
                            // dependency is skipped.
                            if (child != null)
                            {
                                ret.dependencies.Add(child);
                            }
                        }
                    }
                }
                catch (Exception) { }
            }

            return ret;
        }
    }
}
