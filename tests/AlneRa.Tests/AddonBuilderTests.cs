using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Ionic.Zip;
using Xunit;

namespace AlneRa.Tests
{
    // The add-on builder's jobs below its windows: add-on projects in copies of the sample add-on
    // folder (SampleAddon/ beside the tests) on the sample install, through the singletons the
    // program uses; with the connection manager's tests, whose fixture stops its loop at the end.
    [Collection("ConnectionManager")]
    public class AddonBuilderTests : IDisposable
    {
        static readonly Guid SampleLivery = Guid.Parse("2E2AA879-8D0A-40E3-93FB-F25B680E4376");

        public AddonBuilderTests()
        {
            Assert.True(Directory.Exists(SampleInstall.Folder));
        }

        // A refreshed add-on's folder stays mapped in the file locator: the other areas' tests see
        // the sample install alone again.
        public void Dispose()
        {
            FileLocator.Instance.ClearDirectoryMappings();
            FileLocator.Instance.Refresh(CancellationToken.None);
        }

        // File > New: a new add-on saved in its folder, here a copy of the sample add-on folder.
        static AddonSettingsVM NewAddon(string name)
        {
            var source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleAddon");
            var folder = Path.Combine(SampleInstall.Folder, name);
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(folder, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            var settings = new AddonSettings(Path.Combine(folder, name + ".addonSettings"));
            settings.Name = name;
            settings.ID = new ContentID(Guid.NewGuid());
            settings.Version = new Version(1, 0, 0, 0);
            var addon = new AddonSettingsVM(settings);
            addon.Save();
            return addon;
        }

        [Fact]
        public async Task SavedSettingsLoadBackAndTheFolderGivesTheSourceContent()
        {
            var created = NewAddon("My.Plane");
            created.Name = "My Plane";
            Assert.True(created.NeedsToSave);
            created.Save();

            var loaded = new AddonSettingsVM(AddonSettings.Load(created.BaseSettings.FilePath));
            Assert.Equal(new object[] { "My Plane", created.BaseSettings.ID, new Version(1, 0, 0, 0), false },
                         new object[] { loaded.Name, loaded.BaseSettings.ID, loaded.BaseSettings.Version, loaded.NeedsToSave });
            Assert.Null(loaded.SourceContent);

            await loaded.RefreshSourceContentAsync();
            // The aircraft asset beside the mission has no factory and is left out.
            var mission = Assert.IsType<MissionAsset>(Assert.Single(loaded.SourceContent));
            Assert.Equal(@"My Plane\Missions\flight.mission", mission.MetaData.VirtualPath);

            // The next refresh loads the mission from its edited file.
            var file = Path.Combine(loaded.BaseSettings.Folder, "Missions", "flight.mission");
            File.WriteAllText(file, File.ReadAllText(file).Replace("Sample add-on flight", "Edited flight"));
            await loaded.RefreshSourceContentAsync();
            var edited = (MissionAsset)loaded.SourceContent.Single();
            Assert.Equal("Edited flight", edited.PropertySet.GetChildProperty(@"Mission\Title").String);
        }

        [Fact]
        public async Task AnExportedAddonInstallsBackWithItsContent()
        {
            var addon = NewAddon("Exported Project");
            var file = Path.Combine(SampleInstall.Folder, "Project.flightAddon");
            addon.BaseSettings.Export(file);
            using (var zip = ZipFile.Read(file))
                Assert.Equal(new[] { "Content/AddonDescription.xml", "Content/Exported Project.pak", "Content/FileLocator.config" }, zip.EntryFileNames.OrderBy(x => x));

            await DLCManager.InstallAddonAsync(file);
            var installed = DLCManager.Instance.GetAddon(addon.BaseSettings.ID);
            var mission = FileLocator.Instance.FindFileEntry(@"Exported Project\Missions\flight.mission");
            var settingsFile = FileLocator.Instance.FindFileEntry(@"Exported Project\Exported Project.addonSettings");
            Directory.Delete(Path.Combine(SampleInstall.AddonFolder, addon.BaseSettings.ID.ToString()), true);
            DLCManager.Instance.Refresh();

            Assert.Equal("Exported Project", installed.AddonPackage.Name);
            Assert.NotNull(mission);
            Assert.Null(settingsFile);
            Assert.Equal(file, addon.LastExportedPath);
        }

        [Fact]
        public async Task PreviewMapsTheFolderIntoTheSimulatorOnceAndTheMissionLoads()
        {
            var addon = NewAddon("Preview Project");
            await addon.RefreshSourceContentAsync();
            var manager = await ConnectionManager.GetInstanceAsync();
            // Connected once the mappings it holds have been sent again.
            Assert.True(ConnectionManagerTests.WaitFor(() => manager.IsConnected && manager.Log.Contains("Files refreshed")));

            var service = await PreviewService.GetInstanceAsync();
            await service.PreviewAsync(addon.BaseSettings);
            await service.PreviewAsync(addon.BaseSettings);
            await manager.LoadMissionXmlAsync(((MissionAsset)addon.SourceContent.Single()).PropertySet.ToXML());

            // Mapped once, then refreshed after the mapping and again on the second preview.
            Assert.Single(Regex.Matches(manager.Log, Regex.Escape("Mapped Preview Project to " + addon.BaseSettings.Folder)));
            Assert.Matches(@"Mapped Preview Project .*\n.*Files refreshed.*\n.*Files refreshed", manager.Log);
            Assert.Contains("Mission loaded from XML", manager.Log);
        }

        [Fact]
        public async Task ANewLiveryFromTheSampleOneBecomesSourceContent()
        {
            var addon = NewAddon("Livery Project");
            var data = new NewLiveryData();
            data.addonSettings = addon.BaseSettings;
            data.selectedLiveryAssetMetadata = AssetLocator.Instance.GetAssetMetadata(SampleLivery);
            // AssetSelect starts with every asset in the livery's folder selected.
            data.selectedAssetIDs = new HashSet<Guid>(AssetLocator.Instance.FindAssetMetadatas(@"Assets\Aircraft\Sample\Livery_0\").Select(x => x.ID));
            data.variationName = "Copy";
            await data.CreateLiveryAsync(p => { });

            await addon.RefreshSourceContentAsync();
            var livery = addon.SourceContent.OfType<LiveryAsset>().Single();
            Assert.Equal(@"Livery Project\Aircraft\Sample\Livery_0\livery.livery", livery.MetaData.VirtualPath);
            Assert.NotEqual(SampleLivery, livery.MetaData.ID);
            Assert.Equal("Copy", livery.PropertySet.GetChildProperty(@"Livery\UI\VariationName").String);
        }
    }
}
