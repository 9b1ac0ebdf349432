/*
 * Creates a MaterialVariationAsset for its one type ID on a thread-pool thread and passes it to
 * the callback, or passes null if construction throws.
 */
using System;

namespace AlneRa
{
    [AssetFactory("B083A657-C6E4-4AD4-93F3-8BCF61AE3629", typeof(MaterialVariationAsset))]
    public class MaterialVariationFactory : IAssetFactory
    {
        public void Create(Guid id, Action<IAsset> action)
        {
            System.Threading.ThreadPool.QueueUserWorkItem((state) =>
            {
                MaterialVariationAsset asset = null;

                try
                {
                    asset = new MaterialVariationAsset(id);
                }
                catch (Exception) { }

                action(asset);
            });
        }
    }
}
