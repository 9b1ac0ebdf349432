namespace AlneRa
{
    using System;
    using System.Threading;

    using AlneRa.SimProp;

    /// <summary>
    /// No AssetFactory attribute, unlike the other factories.
    /// </summary>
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
