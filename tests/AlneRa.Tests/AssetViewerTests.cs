using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace AlneRa.Tests
{
    // The asset viewer's preview of a model of the sample install, as Renderer.PreviewModelAsync
    // builds it over the native renderer's stand-in. The Renderer itself does not load under Mono:
    // its fields are WPF types.
    public class AssetViewerTests
    {
        [Fact]
        public async Task ModelAssetPreviewHasItsLODsAndMeshes()
        {
            Assert.True(Directory.Exists(SampleInstall.Folder));
            var asset = await AssetManager.GetAssetAsync<ModelAsset>(Guid.Parse("436ABD4E-4031-44FE-9FA3-A6726F579E37"));

            var lod = ModelObject.Load(asset.RawData).LODs.Single();
            var mesh = lod.Meshes.Single();
            Assert.Equal(true, lod.Visibility);

            mesh.Visibility = false;
            Assert.Equal(false, lod.Visibility);
            // Mixed (null) leaves the meshes as they are; it threw.
            lod.Visibility = null;
            Assert.False(mesh.Visibility);
            lod.Visibility = true;
            Assert.True(mesh.Visibility);
        }
    }
}
