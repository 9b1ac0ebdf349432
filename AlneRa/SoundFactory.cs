/*
 * Loads a SoundAsset by id on a thread-pool thread and hands it to the callback, or null if the
 * constructor threw.
 */
namespace AlneRa
{
    using System;
    using System.Threading;

    [AssetFactory("149526D6-9DA3-E2B6-EE67-753BC8E1764E", typeof(SoundAsset))]
    public class SoundFactory : IAssetFactory
    {
        public void Create(Guid id, Action<IAsset> action)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                SoundAsset asset = null;
                try
                {
                    asset = new SoundAsset(id);
                }
                catch (Exception)
                {
                }

                // Always invoked, on the pool thread, whether or not the sound was found.
                action(asset);
            });
        }
    }
}
