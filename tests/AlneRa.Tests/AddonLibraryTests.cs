using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace AlneRa.Tests
{
    // The add-on library's jobs on a copy of the sample install (stubs/sim). DLCManager and
    // FileLocator are singletons over that one copy, so each test leaves it as it found it.
    public class AddonLibraryTests
    {
        const string SampleAddonID = "5A3C0E2F9B7D4A61C8E05F1B2D3A4C5E6F708192";

        public AddonLibraryTests()
        {
            Assert.True(Directory.Exists(SampleInstall.Folder));
        }

        [Fact]
        public void ListsTheCoreFirstThenTheAddons()
        {
            DLCManager.Instance.Refresh();

            var addons = DLCManager.Instance.InstalledAddons;
            Assert.Equal("Microsoft Flight Core Content", addons[0].AddonPackage.Name);
            Assert.Equal("Sample Addon", DLCManager.Instance.GetAddon(new ContentID(SampleAddonID)).AddonPackage.Name);
            Assert.True(DLCManager.Instance.IsAddonEnabled(new ContentID(SampleAddonID)));
        }

        [Fact]
        public void AnEnabledAddonsPakOverridesTheCore()
        {
            var listed = new List<string>();
            FileLocator.Instance.EnumerateFiles(@"Core\Sample", f => listed.Add(f.VirtualPath));
            Assert.Equal(new[] { @"Core\Sample\Farewell.xml", @"Core\Sample\Greeting.xml" }, listed.OrderBy(x => x));

            using (var reader = new StreamReader(FileLocator.Instance.OpenFile(@"Core\Sample\Greeting.xml")))
                Assert.Contains("From=\"Sample Addon\"", reader.ReadToEnd());
            Assert.Equal(SampleAddonID, FileLocator.Instance.GetAddonPackageForFile(@"Core\Sample\Greeting.xml").ID.ToString());
            Assert.Equal("Microsoft Flight Core Content", FileLocator.Instance.GetAddonPackageForFile(@"Core\Sample\Farewell.xml").Name);
        }

        [Fact]
        public void VirtualPathsMatchWholeNamesOnly()
        {
            var listed = new List<string>();
            // A pattern is anchored at both ends: no match inside a path or inside a name.
            FileLocator.Instance.EnumerateFiles(@"Sample\*.xml", f => listed.Add(f.VirtualPath));
            FileLocator.Instance.EnumerateFiles(@"Core\Sample\*.xm", f => listed.Add(f.VirtualPath));
            Assert.Empty(listed);
            // The mapping "Core" does not take "Core_Sample\...".
            Assert.Null(FileLocator.Instance.OpenFile(@"Core_Sample\Greeting.xml"));
        }
    }
}
