/*
 * Tests the add-on library through the DLCManager and FileLocator singletons against the sample
 * install: listing, enabling, installing, uninstalling with dependants, exporting and saving, pak
 * overrides, refreshes racing reads, failed first loads and path matching. A test that adds an
 * add-on first reads what it checks (IsAddonEnabled, file existence) into locals. It then deletes
 * the add-on's folder under SampleInstall.AddonFolder and refreshes before asserting. That way a
 * failing assert still leaves the shared singletons with only the install's own content.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ionic.Zip;
using Xunit;

namespace AlneRa.Tests
{
    // The add-on library's jobs on a copy of the sample install (stubs/sim). DLCManager and
    // FileLocator are singletons over that one copy, so each test leaves it as it found it.
    public class AddonLibraryTests
    {
        /// <summary>
        /// The sample add-on's ID in the text form used for its folder name and configuration
        /// entries; tests wrap it in ContentID or compare it with ID.ToString().
        /// </summary>
        const string SampleAddonID = "5A3C0E2F9B7D4A61C8E05F1B2D3A4C5E6F708192";

        /// <summary>
        /// xUnit builds a new instance per fact, so every test stops here at once if the sample
        /// install folder is missing.
        /// </summary>
        public AddonLibraryTests()
        {
            Assert.True(Directory.Exists(SampleInstall.Folder));
        }

        [Fact]
        public void ListsTheCoreFirstThenTheAddons()
        {
            // Refreshing first rebuilds the list from the folder on disk, so the order checked
            // below comes from the install, not from state earlier tests left in memory.
            DLCManager.Instance.Refresh();

            var addons = DLCManager.Instance.InstalledAddons;
            // Only the core's position is checked; the sample add-on is looked up by ID, not by
            // index.
            Assert.Equal("Microsoft Flight Core Content", addons[0].AddonPackage.Name);
            Assert.Equal("Sample Addon", DLCManager.Instance.GetAddon(new ContentID(SampleAddonID)).AddonPackage.Name);
            Assert.True(DLCManager.Instance.IsAddonEnabled(new ContentID(SampleAddonID)));
        }

        // A third-party add-on with one pak holding one file, named after the add-on.
        static AddonPackage NewPackage(string name, Guid id)
        {
            // The pak and its name drop the spaces: "Exported Addon" gives ExportedAddon.pak, and
            // "Dependency Addon" makes its Sample\Hello.xml reachable as
            // DependencyAddon\Sample\Hello.xml.
            var package = new AddonPackage(name, id, new Version(1, 0, 0, 0));
            package.ContentPak(name.Replace(" ", ""), name.Replace(" ", ""), null).AddEntry(@"Sample\Hello.xml", "<Hello />");
            return package;
        }

        static string AddonFolderOf(AddonPackage package)
        {
            // Installed and saved packages land in a folder named by their ID here; deleting it is
            // how tests undo an install.
            return Path.Combine(SampleInstall.AddonFolder, package.ID.ToString());
        }

        [Fact]
        public void DisablingAndEnablingAnAddonRewritesTheAddonFolderConfiguration()
        {
            var id = new ContentID(SampleAddonID);
            var compiledContent = Path.Combine(SampleInstall.AddonFolder, SampleAddonID, "Content", "Content.spb");
            // With the compiled content deleted, the last assert can only pass if re-enabling
            // writes this file again.
            File.Delete(compiledContent);

            DLCManager.Instance.GetAddon(id).Enabled = false;
            Assert.False(DLCManager.Instance.IsAddonEnabled(id));
            // Disabling removes the add-on's ID from the configuration file altogether rather than
            // marking it.
            Assert.DoesNotContain(SampleAddonID, File.ReadAllText(Path.Combine(SampleInstall.AddonFolder, "AddonConfiguration.xml")));

            DLCManager.Instance.GetAddon(id).Enabled = true;
            Assert.True(DLCManager.Instance.IsAddonEnabled(id));
            // Re-enabling makes the add-on folder's FileLocator.config point at the add-on's own
            // Content\FileLocator.config.
            Assert.Contains(SampleAddonID + @"\Content\FileLocator.config", File.ReadAllText(Path.Combine(SampleInstall.AddonFolder, "FileLocator.config")));
            Assert.Contains(SampleAddonID, File.ReadAllText(compiledContent));
        }

        [Fact]
        public async Task InstallsAFlightAddonFromDisk()
        {
            var package = NewPackage("Installed Addon", Guid.NewGuid());
            var file = Path.Combine(SampleInstall.Folder, "Installed.flightAddon");
            package.Export(file, "", new Progress<double>(), CancellationToken.None);

            await DLCManager.InstallAddonAsync(file);
            // The folder is deleted and the enabled state read before Refresh, so the assert runs
            // only after the shared manager has dropped the add-on again.
            Directory.Delete(AddonFolderOf(package), true);
            var installed = DLCManager.Instance.IsAddonEnabled(package.ID);
            DLCManager.Instance.Refresh();
            Assert.True(installed);
        }

        [Fact]
        public void UninstallDisablesDependantsAndDeletesTheFolder()
        {
            // The dependant's ID sorts before its dependency's, so listing has to move it below.
            var dependency = NewPackage("Dependency Addon", new Guid("f0000000-0000-0000-0000-000000000001"));
            var dependant = NewPackage("Dependant Addon", new Guid("10000000-0000-0000-0000-000000000001"));
            dependant.Dependencies.Add(new DLCDependency(dependency.ID, dependency.Version, dependency.Name, ""));
            // SaveToDLC places each package in its ID folder, and the Refresh below then lists
            // both.
            dependency.SaveToDLC(Path.Combine(SampleInstall.Folder, "temp"), new Progress<double>(), CancellationToken.None);
            dependant.SaveToDLC(Path.Combine(SampleInstall.Folder, "temp"), new Progress<double>(), CancellationToken.None);
            var manager = DLCManager.Instance;
            manager.Refresh();
            Assert.True(manager.InstalledAddons.IndexOf(manager.GetAddon(dependency.ID)) < manager.InstalledAddons.IndexOf(manager.GetAddon(dependant.ID)));
            manager.GetAddon(dependency.ID).Enabled = true;
            manager.GetAddon(dependant.ID).Enabled = true;
            // With both enabled, the dependency's pak content resolves under its pak name.
            Assert.NotNull(FileLocator.Instance.OpenFile(@"DependencyAddon\Sample\Hello.xml"));

            List<ContentID> changed;
            manager.UninstallAddon(dependency.ID, out changed, false, true);
            // Only the dependency's folder is gone after UninstallAddon; the dependant's is
            // removed here by hand.
            Directory.Delete(AddonFolderOf(dependant), true);
            var enabledAfter = manager.IsAddonEnabled(dependant.ID);
            manager.Refresh();

            // The out list holds the uninstalled add-on first, then the dependant it disabled.
            Assert.Equal(new[] { dependency.ID, dependant.ID }, changed);
            Assert.False(enabledAfter);
            Assert.False(Directory.Exists(AddonFolderOf(dependency)));
            // The file locator holds no pak of the deleted add-on open.
            var ls = Process.Start(new ProcessStartInfo("ls", "-l /proc/" + Process.GetCurrentProcess().Id + "/fd") { UseShellExecute = false, RedirectStandardOutput = true });
            // On Linux, /proc/<pid>/fd lists each open descriptor as a link to its path, so no
            // path under the deleted folder means its pak was closed.
            Assert.DoesNotContain(AddonFolderOf(dependency), ls.StandardOutput.ReadToEnd());
        }

        [Fact]
        public void ExportsAFlightAddonTwiceAndSavesIntoTheAddonFolder()
        {
            // Each export of one package writes the whole package again, its pak too.
            var exported = NewPackage("Exported Addon", Guid.NewGuid());
            foreach (var file in new[] { "Exported.flightAddon", "Exported2.flightAddon" }.Select(x => Path.Combine(SampleInstall.Folder, x)))
            {
                exported.Export(file, "", new Progress<double>(), CancellationToken.None);
                var pak = new MemoryStream();
                using (var zip = ZipFile.Read(file))
                {
                    // Names are sorted before comparing so the archive's entry order does not
                    // matter.
                    Assert.Equal(new[] { "Content/AddonDescription.xml", "Content/ExportedAddon.pak", "Content/FileLocator.config" }, zip.EntryFileNames.OrderBy(x => x));
                    zip["Content/ExportedAddon.pak"].Extract(pak);
                }
                // Extract leaves the stream at its end; without rewinding, ZipFile.Read would
                // start reading past the data.
                pak.Position = 0;
                using (var zip = ZipFile.Read(pak))
                    Assert.Equal(new[] { "Sample/Hello.xml" }, zip.EntryFileNames);
            }
            // Imported from its path, the package's archive still reads its entries.
            ZipFile contents;
            AddonPackage.PakPathFormat format;
            Assert.Equal("Exported Addon", AddonPackage.Import(Path.Combine(SampleInstall.Folder, "Exported2.flightAddon"), out contents, out format).Name);
            // Import returns with the archive still open, so an entry can be extracted from it
            // afterwards.
            contents["Content/ExportedAddon.pak"].Extract(new MemoryStream());

            var saved = NewPackage("Saved Addon", Guid.NewGuid());
            saved.Export(Path.Combine(SampleInstall.Folder, "Saved.flightAddon"), "", new Progress<double>(), CancellationToken.None);
            saved.SaveToDLC(Path.Combine(SampleInstall.Folder, "temp"), new Progress<double>(), CancellationToken.None);
            var loaded = new AddonPackage(Path.Combine(AddonFolderOf(saved), "Content", "AddonDescription.xml"));
            // Existence is read before the folder is deleted, and asserted after, so a failure
            // still cleans up.
            var pakSaved = File.Exists(Path.Combine(AddonFolderOf(saved), "Content", "SavedAddon.pak"));
            Directory.Delete(AddonFolderOf(saved), true);
            Assert.Equal("Saved Addon", loaded.Name);
            // FileMappings is keyed by the pak's file name inside Content.
            Assert.Equal("SavedAddon.pak", loaded.FileMappings.First().Key);
            Assert.True(pakSaved);
        }

        [Fact]
        public void AnEnabledAddonsPakOverridesTheCore()
        {
            var listed = new List<string>();
            // The callback receives every file under the virtual folder, from the core and from
            // enabled add-ons alike.
            FileLocator.Instance.EnumerateFiles(@"Core\Sample", f => listed.Add(f.VirtualPath));
            // Welcome.xml is in the add-on's localized pak, Languages\Core.[LocaleName].pak.
            Assert.Equal(new[] { @"Core\Sample\Farewell.xml", @"Core\Sample\Greeting.xml", @"Core\Sample\Welcome.xml" }, listed.OrderBy(x => x));

            using (var reader = new StreamReader(FileLocator.Instance.OpenFile(@"Core\Sample\Greeting.xml")))
                Assert.Contains("From=\"Sample Addon\"", reader.ReadToEnd());
            // Greeting.xml is in both the core and the sample add-on and resolves to the add-on;
            // Farewell.xml is only in the core.
            Assert.Equal(SampleAddonID, FileLocator.Instance.GetAddonPackageForFile(@"Core\Sample\Greeting.xml").ID.ToString());
            Assert.Equal("Microsoft Flight Core Content", FileLocator.Instance.GetAddonPackageForFile(@"Core\Sample\Farewell.xml").Name);
        }

        [Fact]
        public async Task ReadersDuringRefreshesSeeTheWholeIndex()
        {
            // Fifty refreshes run on a pool thread while this thread keeps reading; every read
            // must see all three files, never an index partway through being rebuilt.
            var refreshes = Task.Run(() =>
            {
                for (var i = 0; i < 50; i++)
                    FileLocator.Instance.Refresh(CancellationToken.None);
            });
            while (!refreshes.IsCompleted)
            {
                var listed = 0;
                FileLocator.Instance.EnumerateFiles(@"Core\Sample", f => listed++);
                Assert.Equal(3, listed);
                Assert.NotNull(FileLocator.Instance.FindFileEntry(@"Core\Sample\Greeting.xml"));
            }
            await refreshes;
        }

        // The singletons load once per domain, so each first load runs in a new one, over the
        // sample install with one file unreadable: DLCManager's configuration, then a pak.
        [Fact]
        public void AFailedFirstLoadEndsTheWaitWithTheError()
        {
            Assert.True(FirstLoadFails(Path.Combine(SampleInstall.AddonFolder, "AddonConfiguration.xml")));
            Assert.True(FirstLoadFails(Path.Combine(SampleInstall.AddonFolder, SampleAddonID, "Content", "SampleAddon.pak")));
        }

        static bool FirstLoadFails(string unreadable)
        {
            // The real file is kept aside and replaced by a lone "<", which cannot be read as its
            // format; finally puts the original back.
            File.Move(unreadable, unreadable + ".kept");
            File.WriteAllText(unreadable, "<");
            // The new domain copies this one's setup so it loads the same assemblies and finds the
            // same sample install.
            var domain = AppDomain.CreateDomain("First load", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(() =>
                {
                    var load = FileLocator.GetInstanceAsync();
                    // Waits at most 10 seconds; a load that hangs gives false instead of blocking
                    // the test, and only a finished, faulted load gives true.
                    AppDomain.CurrentDomain.SetData("failed", ((IAsyncResult)load).AsyncWaitHandle.WaitOne(10000) && load.IsFaulted);
                });
                // The lambda ran in the other domain, so its result comes back through the
                // domain's data slot.
                return (bool)domain.GetData("failed");
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(unreadable);
                File.Move(unreadable + ".kept", unreadable);
            }
        }

        [Fact]
        public void VirtualPathsMatchWholeNamesOnly()
        {
            var listed = new List<string>();
            // A pattern is anchored at both ends: no match inside a path or inside a name.
            FileLocator.Instance.EnumerateFiles(@"Sample\*.xml", f => listed.Add(f.VirtualPath));
            // A truncated extension must not match part of a file name.
            FileLocator.Instance.EnumerateFiles(@"Core\Sample\*.xm", f => listed.Add(f.VirtualPath));
            Assert.Empty(listed);
            // The mapping "Core" does not take "Core_Sample\...".
            Assert.Null(FileLocator.Instance.OpenFile(@"Core_Sample\Greeting.xml"));
        }
    }
}
