using System;
using AlneRa.SimProp;

namespace AlneRa
{
    /// <summary>
    /// One loader serves the WeatherTheme, SkyVariation, Gauge and Panel IDs, all read as property
    /// sets. The GenericSimprop ID is SimDataFactory's.
    /// </summary>
    [AssetFactory("203F9E4F-6CA6-4871-8CF6-12EE9BBD38E3", typeof(GenericSimpropAsset))]
    [AssetFactory("77D674EE-455F-4548-8E0C-19B6BAFD03E2", typeof(GenericSimpropAsset))]
    [AssetFactory("95A95F60-42CE-46F3-9549-5661693AE31B", typeof(GenericSimpropAsset))]
    [AssetFactory("36EF08DD-F76D-4DD7-AE36-999BE101B48F", typeof(GenericSimpropAsset))]
    public class GenericSimpropFactory : IAssetFactory
    {
        public void Create(Guid id, Action<IAsset> action)
        {
            // The callback runs on a thread-pool thread. It gets null when loading throws, for
            // example when the metadata is missing.
            System.Threading.ThreadPool.QueueUserWorkItem((state) =>
            {
                GenericSimpropAsset asset = null;

                try
                {
                    asset = new GenericSimpropAsset(id);
                }
                catch (Exception) { }

                action(asset);
            });
        }
    }
}
