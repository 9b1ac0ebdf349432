/*
 * Moves the simulator through ConnectionManager to a known position, then checks that
 * SimState.Update reads it back in the expected units and builds entries only for the engines,
 * tanks and pumps the simulator has. It shares the ConnectionManager collection with the other
 * tests on that connection.
 */
using System.Threading.Tasks;
using Xunit;

namespace AlneRa.Tests
{
    [Collection("ConnectionManager")]
    public class SimDataEditorTests
    {
        [Fact]
        public async Task ReadOutFollowsTheSimulatorAndItsCounts()
        {
            var manager = ConnectionManager.Instance;
            Assert.True(ConnectionManagerTests.WaitFor(() => manager.IsConnected));
            // The altitude is given as 304.8 metres; 304.8 / 0.3048 = 1000 feet.
            await manager.SetSimPositionAsync(45.0, 90.0, 304.8);

            var state = new SimState();
            state.Update();

            // Altitude reads back as 1000, the feet value of the 304.8 set.
            Assert.Equal(1000.0, state.WorldState.Altitude.GetValue(), 6);
            Assert.Equal(45.0, state.WorldState.Latitude.ConvertTo(Unit.DEGREES).GetValue(), 6);
            // One engine and two tanks in the simulator: one engine entry, two tank and two pump entries.
            Assert.NotNull(state.EngineState0);
            Assert.Null(state.EngineState1);
            Assert.NotNull(state.FuelTankState1);
            Assert.Null(state.FuelTankState2);
            Assert.NotNull(state.FuelPumpState1);
        }
    }
}
