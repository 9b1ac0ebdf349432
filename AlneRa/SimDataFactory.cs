namespace AlneRa
{
    using System;
    using System.Threading;

    using AlneRa.SimProp;

    /// <summary>
    /// Serves the GenericSimprop ID, which SimDataAsset shares with GenericSimpropAsset: a
    /// SimDataAsset is a GenericSimpropAsset, so it answers requests for either.
    /// </summary>
    [AssetFactory("CBE4B7E4-A2E7-4078-B031-BA309E04417A", typeof(SimDataAsset))]
    public class SimDataFactory : IAssetFactory
    {
        public void Create(Guid id, Action<IAsset> action)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                SimDataAsset asset = null;
                try
                {
                    asset = new SimDataAsset(id);
                }
                catch (Exception)
                {
                }

                // Null on failure, called on a pool thread.
                action(asset);
            });
        }
    }
}
