/*
 * Builds a MissionAsset by id on a thread-pool thread and hands it to the callback, or hands it
 * null if the constructor throws.
 */
namespace AlneRa
{
    using System;
    using System.Threading;

    using AlneRa.SimProp;

    [AssetFactory("CAEC7915-544F-4A0C-A847-E4C1E7A69A2D", typeof(MissionAsset))]
    public class MissionFactory : IAssetFactory
    {
        public void Create(Guid id, Action<IAsset> action)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                MissionAsset asset = null;
                try
                {
                    asset = new MissionAsset(id);
                }
                catch (Exception)
                {
                }

                // Runs on the pool thread whether construction succeeded or not, so the callback
                // must accept null and must not assume it is on the caller's thread.
                action(asset);
            });
        }
    }
}
