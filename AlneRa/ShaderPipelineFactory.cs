/*
 * Creates a ShaderPipelineAsset by id on a thread-pool thread and passes it, or null if
 * construction threw, to the callback.
 */
namespace AlneRa
{
    using System;
    using System.Threading;

    using AlneRa.SimProp;

    [AssetFactory("4E2F1A96-357C-4352-BF75-A4A82D447E2E", typeof(ShaderPipelineAsset))]
    public class ShaderPipelineFactory : IAssetFactory
    {
        public void Create(Guid id, Action<IAsset> action)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                ShaderPipelineAsset asset = null;
                try
                {
                    asset = new ShaderPipelineAsset(id);
                }
                catch (Exception)
                {
                }

                // The callback runs on the pool thread after every attempt, with null marking
                // failure.
                action(asset);
            });
        }
    }
}
