/*
 * Builds ConfigAsset instances for two asset type IDs on a thread-pool thread. Any construction
 * failure is swallowed, so the callback gets null and callers must handle a null asset.
 */
using System;

namespace AlneRa
{
    [AssetFactory("C5354E13-3570-4414-B7E7-5EE1FF032FF4", typeof(ConfigAsset))]
    [AssetFactory("BBABBEB3-B295-4CC4-AE72-9DB62680CB44", typeof(ConfigAsset))]
    public class ConfigFactory : IAssetFactory
    {
        public void Create(Guid id, Action<IAsset> action)
        {
            System.Threading.ThreadPool.QueueUserWorkItem((state) =>
            {
                ConfigAsset asset = null;

                try
                {
                    asset = new ConfigAsset(id);
                }
                catch (Exception) { }

                action(asset);
            });
        }
    }
}
