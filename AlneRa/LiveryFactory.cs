/*
 * Builds LiveryAsset instances off the calling thread: Create returns at once, and a thread-pool
 * work item constructs the asset from its id and hands it to the callback, or null if construction
 * threw.
 */
using System;
using System.Threading;

namespace AlneRa
{
    [AssetFactory("C05A557A-371C-4946-ABF3-078EF1DB7B5E", typeof(LiveryAsset))]
    public class LiveryFactory : IAssetFactory
    {
        public void Create(Guid id, Action<IAsset> action)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                LiveryAsset ret = null;
                try
                {
                    ret = new LiveryAsset(id);
                }
                catch (Exception)
                {
                    // do nothing
                }
                action(ret);
            });
        }
    }
}
