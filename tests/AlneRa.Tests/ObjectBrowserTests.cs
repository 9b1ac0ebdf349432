using System.Linq;
using AlneRa.Controls;
using Xunit;

namespace AlneRa.Tests
{
    // FlightObjectBrowser: what the object browser dialog lists for a usage.
    public class ObjectBrowserTests
    {
        [Fact]
        public void ListsTheModelsTaggedWithTheUsage()
        {
            Assert.NotNull(SampleInstall.Folder);
            // The texture tagged @Vegetation is no object; the hangar has another usage.
            Assert.Equal(new[] { @"Core\Objects\tree.model" }, ObjectBrowser.FindObjects(ObjectUsage.Vegetation).Select(x => x.VirtualPath));
            Assert.Contains(@"Core\Objects\hangar.model", ObjectBrowser.FindObjects(ObjectUsage.Any).Select(x => x.VirtualPath));
        }
    }
}
