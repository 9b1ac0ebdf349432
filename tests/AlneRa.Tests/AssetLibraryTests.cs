/*
 * Exercises the asset library against the fixed sample assets of the sample install, going through
 * the process-wide AssetLocator, FileLocator and AssetManager singletons that every test shares.
 * Assets are named by the ids below and loaded through AssetManager, then checked for metadata,
 * typed loading, dependency lists, texture conversion, dependency trees and livery copying. Some
 * tests write new folders under SampleInstall.Folder and map them into FileLocator before a
 * refresh; RawDataReadsFromALooseFolder clears every mapping again afterwards, so mapping state
 * does not stay with later tests. One test isolates a first index in a separate AppDomain, so the
 * shared singletons are not disturbed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AlneRa.SimProp;
using Xunit;
using Converter = AlneRa.DDSConverter.DDSConverter;

namespace AlneRa.Tests
{
    // The asset library's jobs on the sample assets of the sample install (stubs/sim/Flight/Assets.pak),
    // through the singletons the programs use.
    public class AssetLibraryTests
    {
        /// <summary>
        /// Fixed ids of the sample assets; the assertions compare loaded ids and references against
        /// these values.
        /// </summary>
        static readonly Guid Model = Guid.Parse("436ABD4E-4031-44FE-9FA3-A6726F579E37");
        static readonly Guid Texture = Guid.Parse("79331DFB-2BA4-413A-8CB0-708E59C3686E");
        static readonly Guid Material = Guid.Parse("76C2A40A-1031-4333-A14E-30BB3D3D12B0");
        static readonly Guid Sound = Guid.Parse("413AF4EF-961A-4FBE-A102-BFF44591FAF3");
        static readonly Guid Camera = Guid.Parse("D73DF2BF-D569-468F-8DAD-C61C6BF30247");
        static readonly Guid Livery = Guid.Parse("2E2AA879-8D0A-40E3-93FB-F25B680E4376");
        static readonly Guid Thumbnail = Guid.Parse("1536C2AE-66E6-4CB3-907C-02C46615065D");
        static readonly Guid Variation = Guid.Parse("AF8AE6B3-C3AE-4F43-8D08-4A7AB3F6158A");
        static readonly Guid WinterVariation = Guid.Parse("9D1E4A77-3B2C-4F5D-8E6A-7B8C9D0E1F2A");
        static readonly Guid SimData = Guid.Parse("0F440B97-3573-4AB4-8988-E9867660E60B");
        static readonly Guid Pipeline = Guid.Parse("0D56889C-A82F-4CFA-A7F2-0128031EA8D5");
        static readonly Guid Seasonal = Guid.Parse("0E5473B7-1655-45B8-9B18-994B526F69D6");
        static readonly Guid Mission = Guid.Parse("7AAF37D4-7E95-4319-B0EA-3FE806238465");

        /// <summary>
        /// xUnit builds a new instance for every test, so this check runs before each one and fails
        /// it early when the sample install is absent.
        /// </summary>
        public AssetLibraryTests()
        {
            Assert.True(Directory.Exists(SampleInstall.Folder));
        }

        static Task<T> Load<T>(Guid id) where T : IAsset
        {
            return AssetManager.GetAssetAsync<T>(id);
        }

        /// <summary>
        /// Both sides are sorted before comparing, so order does not matter but the counts do: a
        /// duplicate id on one side fails the check.
        /// </summary>
        static void SameSet(IEnumerable<Guid> expected, IEnumerable<Guid> actual)
        {
            Assert.Equal(expected.OrderBy(x => x), actual.OrderBy(x => x));
        }

        [Fact]
        public void FindsMetadataByIdTypeAndPath()
        {
            var livery = AssetLocator.Instance.GetAssetMetadata(Livery);

            Assert.Equal(@"Assets\Aircraft\Sample\Livery_0\livery.livery", livery.VirtualPath);
            Assert.Equal(new[] { "@Sample" }, livery.Tags);
            // Collects the ids of all texture-typed metadata into a set, so the subset check below
            // needs only membership.
            var textures = new HashSet<Guid>(AssetLocator.Instance.GetAssetMetadatasByType(Asset.ToGuid(Asset.Type.Texture)).Select(x => x.ID));
            // xUnit's Subset takes the superset first, so this passes when Texture and Thumbnail
            // are both among the indexed textures.
            Assert.Subset(textures, new HashSet<Guid> { Texture, Thumbnail });
            Assert.DoesNotContain(Livery, textures);
            // The query is lowercase with a trailing separator while the stored VirtualPath is
            // mixed case, so the expected four ids require a case-insensitive prefix match over
            // the livery folder.
            SameSet(new[] { Livery, Thumbnail, Variation, SimData }, AssetLocator.Instance.FindAssetMetadatas(@"assets\aircraft\sample\livery_0\").Select(x => x.ID));
            // A freshly generated id matches no known type and maps to Unknown instead of
            // throwing.
            Assert.Equal(Asset.Type.Unknown, Guid.NewGuid().ToAssetType());
        }

        // The first index is built in a domain of its own; an unreadable meta file fails it.
        [Fact]
        public void AFailedFirstIndexFailsItsAwaitingCaller()
        {
            var folder = Path.Combine(SampleInstall.Folder, "Unreadable");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "bad.model.meta"), "not a meta file");
            // The new domain reuses the current setup information, so the test assemblies resolve
            // there, yet it has its own statics and therefore its own fresh singletons.
            var domain = AppDomain.CreateDomain("FirstIndex", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // The folder travels through domain data rather than a captured local, so the
                // callback below holds no closure object that would need to cross domains.
                domain.SetData("folder", folder);
                domain.DoCallBack(() =>
                {
                    FileLocator.Instance.AddDirectoryMapping((string)AppDomain.CurrentDomain.GetData("folder"), "Unreadable");
                    FileLocator.Instance.Refresh(CancellationToken.None);
                    var index = AssetLocator.GetInstanceAsync();
                    // WaitAny returns 0 only if the index task finished within 10 seconds, and -1
                    // on timeout; the flag is true only when it finished and faulted.
                    AppDomain.CurrentDomain.SetData("faulted", Task.WaitAny(new Task[] { index }, 10000) == 0 && index.IsFaulted);
                });
                Assert.True((bool)domain.GetData("faulted"));
            }
            finally
            {
                // Unloading discards that domain's singletons, so the unreadable mapping never
                // reaches this domain's index.
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void WritesAMetaFileThatReadsBack()
        {
            var written = new AssetMetadata { ID = Guid.NewGuid(), Type = Asset.ToGuid(Asset.Type.Sound), Tags = new[] { "@One", "@Two" } };
            var stream = new MemoryStream();
            written.Save(stream);

            var read = new AssetMetadata();
            // Load reads from a new stream over the saved bytes, so nothing from the writing
            // stream's position carries over; it also takes the virtual path the metadata is filed
            // under.
            read.Load(new MemoryStream(stream.ToArray()), @"Assets\new.sound");
            Assert.Equal(new object[] { written.ID, written.Type, written.Tags }, new object[] { read.ID, read.Type, read.Tags });
        }

        [Fact]
        public async Task LoadsEachAssetTypeThroughItsFactory()
        {
            // Each asset type's raw bytes are checked by a known marker: the model is XML text,
            // the sound starts with a RIFF header, and the texture is exactly 144 bytes.
            Assert.StartsWith("<?xml", Encoding.ASCII.GetString((await Load<ModelAsset>(Model)).RawData));
            Assert.StartsWith("RIFF", Encoding.ASCII.GetString((await Load<SoundAsset>(Sound)).RawData));
            Assert.Equal(144, (await Load<TextureAsset>(Texture)).RawData.Length);
            SameSet(new[] { Sound }, (await Load<ConfigAsset>(Camera)).DirectDependencies);

            var simData = await Load<SimDataAsset>(SimData);
            Assert.Equal("120", simData.Properties.GetChildProperty(@"Properties\CruiseSpeed").String);
            // Loading the same id again as GenericSimpropAsset returns the very same object, so
            // loaded assets are shared per id across compatible requested types.
            Assert.Same(simData, await Load<GenericSimpropAsset>(SimData));

            var livery = await Load<LiveryAsset>(Livery);
            Assert.Equal("Sample Plane", livery.Title);
            Assert.Equal(SimData, (Guid)livery.StaticPropertiesID);
            // The livery depends on its camera, thumbnail, material variation and sim data; the
            // sound reached through the camera is not a direct dependency.
            SameSet(new[] { Camera, Thumbnail, Variation, SimData }, livery.DirectDependencies);

            var material = await Load<MaterialAsset>(Material);
            Assert.Equal(Pipeline, (Guid)material.ShaderPipeline);
            SameSet(new[] { Pipeline, Texture }, material.DirectDependencies);

            var variation = await Load<MaterialVariationAsset>(Variation);
            Assert.Equal(Material, (Guid)variation.MaterialMaps.Single().MaterialID);
            SameSet(new[] { Model, Material }, variation.DirectDependencies);
            // The winter variation points back to the plain variation as its base.
            Assert.Equal(Variation, (Guid)(await Load<MaterialVariationAsset>(WinterVariation)).BaseMaterialVariationReference);

            var seasonal = await Load<SeasonalVariationAsset>(Seasonal);
            Assert.Equal(Variation, seasonal.GetAssetForSeason(Season.Summer));
            // Summer resolves to the plain variation and HardWinter to a different asset.
            Assert.NotEqual(Variation, seasonal.GetAssetForSeason(Season.HardWinter));

            var binding = (await Load<ShaderPipelineAsset>(Pipeline)).PropertyBindings.Values.Single();
            Assert.Equal("g_DiffuseTexture", binding.VariableName);
            Assert.True(binding.Optional);

            SameSet(new[] { Livery }, (await Load<MissionAsset>(Mission)).DirectDependencies);
            // Converting a material's id into a texture reference throws at once, because the id's
            // indexed type does not match the reference type.
            Assert.Throws<InvalidAssetReferenceException>(() => (AssetReference<TextureAsset>)Material);
        }

        [Fact]
        public async Task TextureGoesToPsdForEditingAndBack()
        {
            var texture = await Load<TextureAsset>(Texture);
            var psd = new MemoryStream();
            // The returned path carries the texture's format name: body.dds becomes body_DXT5.psd
            // in the same folder.
            var path = await TextureAsset.ConvertToOutputFormatAsync(new MemoryStream(texture.RawData), OutputTextureFormat.PSD, Converter.ConversionFlags.None, Path.Combine("edit", "body.dds"), -1, -1, psd);
            Assert.Equal(Path.Combine("edit", "body_DXT5.psd"), path);

            var dds = new MemoryStream();
            // The path is passed by ref and rewritten on the way back, dropping the format suffix
            // so the name returns to body.dds.
            TextureAsset.ConvertFromOutputFormat(new MemoryStream(psd.ToArray()), ref path, dds);
            Assert.Equal(Path.Combine("edit", "body.dds"), path);
            // The round trip through PSD must reproduce the original DDS bytes exactly.
            Assert.Equal(texture.RawData, dds.ToArray());
        }

        [Fact]
        public void BuildsTheSelectableDependencyTreeOfALivery()
        {
            var built = new TaskCompletionSource<SelectableAssetDependencyTreeNode>();
            // The tree arrives through a callback; the TaskCompletionSource turns it into a task
            // whose Result below blocks until the callback has run.
            SelectableAssetDependencyTreeNode.BuildTreeForAsset(Livery, new HashSet<Guid> { Material }, root => built.SetResult(root));

            var variation = built.Task.Result.Dependencies.Single(x => x.AssetMetadata.ID == Variation);
            var material = variation.Dependencies.Single(x => x.AssetMetadata.ID == Material);
            SameSet(new[] { Pipeline, Texture }, material.Dependencies.Select(x => x.AssetMetadata.ID));
            // Only ids in the passed set start selected, so Material is selected while its parent
            // variation is not.
            Assert.True(material.IsSelected && !variation.IsSelected);
            // Each node records its parents, and the material's only parent is the variation node
            // it was reached through.
            Assert.Same(variation, material.Parents.Single());
        }

        // The add-on has a Livery_0 already. Camera and shader pipeline are not selected: the
        // copies keep referring to the originals.
        [Fact]
        public async Task CreatesANewLiveryFromTheSampleOne()
        {
            var root = Path.Combine(SampleInstall.Folder, "NewLivery");
            var folder = Path.Combine(root, "SimObjects", "Aircraft", "Sample");
            // Creating Livery_0 beforehand makes the builder pick the next free name, so the copy
            // lands in Livery_1.
            Directory.CreateDirectory(Path.Combine(folder, "Livery_0"));
            var name = new Dictionary<CultureInfo, string> { { new CultureInfo("en-US"), "Copy" } };
            // The selection lists every asset to copy; Camera and Pipeline are left out. The empty
            // lambda ignores progress reports.
            await LiveryBuilder.CreateFromExistingAsync(root, "SimObjects", Livery, name, new HashSet<Guid> { Livery, Thumbnail, Variation, SimData, Model, Material, Texture }, OutputTextureFormat.Original, p => { });

            Func<string, PropertySet> read = file => PropertySet.Load(null, Path.Combine(folder, file));
            // Reads a copied file's new id from the id entry of its .meta file.
            Func<string, Guid> copy = file => Guid.Parse(read(file + ".meta").GetChildProperty(@"Metadata\id").String);
            var livery = read("Livery_1/livery.livery");
            var variation = read("Livery_1/body.materialVar");
            // The material, model and texture copies land in the aircraft folder itself, while the
            // livery's own files go into Livery_1.
            var material = read("body.material");
            Assert.Equal("Copy", livery.GetChildProperty(@"Livery\UI\VariationName").String);
            // The copy of the variation gets a new id rather than keeping the original one.
            Assert.NotEqual(Variation, copy("Livery_1/body.materialVar"));
            // Each reference in the copies is expected to name the copy's new id, checked here
            // link by link from livery to variation, model, material and texture.
            Assert.Equal(copy("Livery_1/body.materialVar"), livery.GetChildProperty(@"Livery\Visuals\ExteriorMaterialVariationID").Guid);
            Assert.Equal(copy("Livery_1/thumbnail.png"), livery.GetChildProperty(@"Livery\UI\ThumbnailID").Guid);
            Assert.Equal(copy("Livery_1/static.xml"), livery.GetChildProperty(@"Livery\UI\StaticPropertiesID").Guid);
            Assert.Equal(copy("plane.model"), variation.GetChildProperty(@"MaterialVariation\ModelReference").Guid);
            Assert.Equal(copy("body.material"), variation.GetChildProperty(@"MaterialVariation\MaterialMap\MaterialID").Guid);
            Assert.Equal(copy("body.dds"), material.GetChildProperty(@"Material\Properties\DiffuseTexture").Guid);
            Assert.Equal(new[] { Camera, Pipeline }, new[] { livery.GetChildProperty(@"Livery\CameraID").Guid, material.GetChildProperty(@"Material\ShaderPipeline").Guid });
        }

        [Fact]
        public void ReadsTheDependenciesOfAPlacementsFile()
        {
            // A placements file lists the models it places; the sample one places only the sample
            // model.
            Assert.Equal(new[] { Model }, new SceneryPlacements(@"Assets\Scenery\sample.placements").DirectDependencies);
        }

        [Fact]
        public async Task AnUnknownIdAsAnyAssetIsAMissingReference()
        {
            // An id that is nowhere in the index raises MissingAssetReferenceException even when
            // the requested type is the plain IAsset, not the type-mismatch error.
            await Assert.ThrowsAsync<MissingAssetReferenceException>(() => Load<IAsset>(Guid.NewGuid()));
        }

        [Fact]
        public async Task InstanceDataReadsAlikeInEveryCultureAndKeepsMinusSigns()
        {
            var variation = await Load<MaterialVariationAsset>(Variation);
            var culture = Thread.CurrentThread.CurrentCulture;
            // German culture uses a comma as its decimal separator, so any parse tied to the
            // current culture would misread values such as 0.5.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // The single instance-data group for Guid.Empty is keyed by property name; Scale
                // reads as a pair of doubles and Tint as one negative double.
                var group = variation.GetInstanceDataGroups(Guid.Empty).Single().ToDictionary(x => x.Key.Name, x => x.Value);
                Assert.Equal(Tuple.Create(0.5, 1.5), group["Scale"]);
                Assert.Equal(-0.25, group["Tint"]);
            }
            finally
            {
                // The thread's culture is restored even when an assertion fails, so later tests on
                // this thread see the usual culture.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public async Task RawDataReadsFromALooseFolder()
        {
            var folder = Path.Combine(SampleInstall.Folder, "Loose");
            var id = Guid.NewGuid();
            Directory.CreateDirectory(Path.Combine(folder, "Models"));
            // A model written straight into a folder, with its .meta beside it, and not packed
            // into a .pak.
            File.WriteAllText(Path.Combine(folder, "Models", "loose.model"), "MDL loose");
            using (var meta = File.Create(Path.Combine(folder, "Models", "loose.model.meta")))
                new AssetMetadata { ID = id, Type = Asset.ToGuid(Asset.Type.Model) }.Save(meta);

            FileLocator.Instance.AddDirectoryMapping(folder, "Loose");
            // After the refresh the new mapping is visible to the asset index, which is what lets
            // the new id be found.
            FileLocator.Instance.Refresh(CancellationToken.None);
            IEnumerable<IAssetMetadata> models;
            try
            {
                // Asked for as another type while it loads (the locator's lock holds the load
                // back), it is refused, and the load goes on.
                Task<ModelAsset> model;
                Task<TextureAsset> texture;
                // Holding the locator's own lock keeps the model load from finishing while the
                // second request is made.
                lock (AssetLocator.Instance)
                {
                    model = Load<ModelAsset>(id);
                    texture = Load<TextureAsset>(id);
                }
                // There is no await before this check, so the texture request must already have
                // faulted, which means the type clash is found without waiting on the held lock.
                Assert.IsType<InvalidAssetReferenceException>(texture.Exception?.InnerException);
                Assert.Equal("MDL loose", Encoding.ASCII.GetString((await model).RawData));
                // The model list is taken while the loose folder is still mapped.
                models = AssetLocator.Instance.GetAssetMetadatasByType(Asset.ToGuid(Asset.Type.Model));
            }
            finally
            {
                // Every mapping is cleared and refreshed, removing the loose folder so later tests
                // do not see its model.
                FileLocator.Instance.ClearDirectoryMappings();
                FileLocator.Instance.Refresh(CancellationToken.None);
            }
            // A list taken before the refresh that dropped the folder still holds its model.
            Assert.Contains(id, models.Select(x => x.ID));
        }

        // A DDS header naming a DXGI format.
        static MemoryStream Dds(int format)
        {
            // 148 bytes hold the 4-byte "DDS " magic, the 124-byte header and the 20-byte DX10
            // header.
            var header = new byte[148];
            Encoding.ASCII.GetBytes("DDS ").CopyTo(header, 0);
            // The pixel format's FourCC sits at offset 84; "DX10" there says a DX10 header
            // follows.
            Encoding.ASCII.GetBytes("DX10").CopyTo(header, 84);
            // The DXGI format value is the first field of the DX10 header, at offset 128.
            BitConverter.GetBytes(format).CopyTo(header, 128);
            return new MemoryStream(header);
        }

        [Fact]
        public async Task PsdNamesComeBackAsTheFormatTheyWere()
        {
            // The name already ends in _PNG; the round trip below must bring back exactly
            // roof_PNG.dds, whatever format the header names.
            var lightmap = await TextureAsset.ConvertToOutputFormatAsync(Dds(87), OutputTextureFormat.PSD, Converter.ConversionFlags.None, "roof_PNG.dds", -1, -1, new MemoryStream());
            TextureAsset.ConvertFromOutputFormat(Dds(87), ref lightmap, new MemoryStream());
            Assert.Equal("roof_PNG.dds", lightmap);
            // With this header a name ending in _CL keeps that ending and gets _DXT5 after it,
            // giving roof_CL_DXT5.psd.
            Assert.Equal("roof_CL_DXT5.psd", await TextureAsset.ConvertToOutputFormatAsync(Dds(77), OutputTextureFormat.PSD, Converter.ConversionFlags.None, "roof_CL.dds", -1, -1, new MemoryStream()));
        }
    }
}
