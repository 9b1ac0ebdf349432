/*
 * Constructs a SeasonalVariationAsset by id on a pool thread and passes it to the callback. Any
 * constructor exception is swallowed and null is passed instead.
 */
namespace AlneRa
{
    using System;
    using System.Threading;

    using AlneRa.SimProp;

    [AssetFactory("4C4F5F62-A978-483E-9957-6604D12107A5", typeof(SeasonalVariationAsset))]
    public class SeasonalVariationFactory : IAssetFactory
    {
        public void Create(Guid id, Action<IAsset> action)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                SeasonalVariationAsset asset = null;
                try
                {
                    asset = new SeasonalVariationAsset(id);
                }
                catch (Exception)
                {
                }

                // Called on the pool thread in every case, so a null argument means the load
                // failed.
                action(asset);
            });
        }
    }
}
