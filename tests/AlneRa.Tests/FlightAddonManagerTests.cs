using Xunit;

namespace AlneRa.Tests
{
    // FlightAddonManager (004): what its windows rest on that runs without WPF.
    public class FlightAddonManagerTests
    {
        [Fact]
        public void ANewAerocacheHasAnArea()
        {
            Assert.Equal(AerocacheVM.AerocacheContent.BigIsland, new AerocacheVM().AssociatedContent);
        }
    }
}
