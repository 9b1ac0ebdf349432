/*
 * Builds MaterialAsset instances off the calling thread: Create returns at once, and a thread-pool
 * item runs the internal Guid constructor and invokes the callback with the asset, or null if it
 * threw.
 */
using System;
using System.Threading;

namespace AlneRa
{
    [AssetFactory("F742E2BF-9723-4820-B678-8681EF7B3D62", typeof(MaterialAsset))]
    public class MaterialFactory : IAssetFactory
    {
        public void Create(Guid id, Action<IAsset> action)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                MaterialAsset ret = null;
                try
                {
                    ret = new MaterialAsset(id);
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
