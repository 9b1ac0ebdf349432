/*
 * Builds a ModelAsset by id on a thread-pool thread for either of two asset type IDs. It passes
 * null to the callback when the id is unknown.
 */
namespace AlneRa
{
    using System;
    using System.Threading;

    using AlneRa.DDSConverter;

    [AssetFactory("B1CDF304-D3AD-4AF3-90FA-D8BC6E2BF071", typeof(ModelAsset))]
    [AssetFactory("BD37C5DF-10D5-44B6-94BA-CB55A6FEBB90", typeof(ModelAsset))]
    public class ModelFactory : IAssetFactory
    {
        public void Create(Guid id, Action<IAsset> action)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                ModelAsset model = null;
                try
                {
                    model = new ModelAsset(id);
                }
                catch (Exception)
                {
                }

                // The callback always runs, on the pool thread, with either the model or null.
                action(model);
            });
        }
    }
}
