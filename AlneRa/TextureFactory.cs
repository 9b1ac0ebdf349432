/*
 * Creates texture assets by id on the thread pool, and declares the choices of export format and
 * an enumeration of seasons.
 */
using System;

namespace AlneRa
{
    [AssetFactory("FAAC47A8-FF97-411B-938C-CABD3AA77143", typeof(TextureAsset))]
    public class TextureFactory : IAssetFactory
    {
        /// <summary>
        /// Builds the asset on a pool thread and always invokes the callback. If construction
        /// throws, as it does for an unknown id, the exception is swallowed and the action receives
        /// null.
        /// </summary>
        public void Create(Guid id, Action<IAsset> action)
        {
            System.Threading.ThreadPool.QueueUserWorkItem((state) =>
            {
                TextureAsset asset = null;
                try
                {
                    asset = new TextureAsset(id);
                }
                catch(Exception)
                {
                    
                }
                action(asset);
            });
        }
    }

    public enum OutputTextureFormat
    {
        Original,
        PSD,
        DDS
    }

    public enum Season
    {
        MildWinter = 0x00000000,
        HardWinter = 0x00000001,
        Spring = 0x00000002,
        Summer = 0x00000003,
        Autumn = 0x00000004
    }
}
