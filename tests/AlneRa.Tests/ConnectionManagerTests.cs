/*
 * Drives the process-wide ConnectionManager through its public requests and checks what the
 * connection log and the returned values show. All tests share one manager, so a collection makes
 * them run one at a time, and its fixture stops the connection loop once they are done. Most tests
 * first wait until the manager is connected and has logged a file refresh. Several reach private
 * members by reflection to cut, drop or swap the link and its reply handler, restoring them
 * afterwards so later tests in the collection find a working connection.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace AlneRa.Tests
{
    /// <summary>
    /// Stops the connection loop when the tests end, as ConnectionManager's finalizer does first:
    /// the static instance is never finalized before Mono unloads the test domain, which then waits
    /// for the still running loop.
    /// </summary>
    public class ConnectionManagerFixture : IDisposable
    {
        /// <summary>
        /// Setting the private abort flag asks the connection loop to stop; the static initialized
        /// flag dropping back to false shows the loop has ended. WaitFor bounds the wait at about
        /// ten seconds.
        /// </summary>
        public void Dispose()
        {
            var manager = ConnectionManager.Instance;
            typeof(ConnectionManager).GetField("abort", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, true);
            var initialized = typeof(ConnectionManager).GetField("initialized", BindingFlags.NonPublic | BindingFlags.Static);
            ConnectionManagerTests.WaitFor(() => !(bool)initialized.GetValue(null));
        }
    }

    /// <summary>
    /// Through ICollectionFixture, xUnit creates one ConnectionManagerFixture for the whole
    /// collection and disposes it after the collection's last test.
    /// </summary>
    [CollectionDefinition("ConnectionManager")]
    public class ConnectionManagerCollection : ICollectionFixture<ConnectionManagerFixture>
    {
    }

    /// <summary>
    /// ConnectionManager is one per process, over the Interop stand-in: every test that touches it
    /// joins this collection, so they run one at a time.
    /// </summary>
    [Collection("ConnectionManager")]
    public class ConnectionManagerTests
    {
        /// <summary>
        /// A test may only begin once the manager is connected and its mapping replay has reached
        /// "Files refreshed"; otherwise requests would race the replay.
        /// </summary>
        static ConnectionManager Connected()
        {
            var manager = ConnectionManager.Instance;
            Assert.True(WaitFor(() => manager.IsConnected && manager.Log.Contains("Files refreshed")));
            return manager;
        }

        internal static bool WaitFor(Func<bool> condition)
        {
            // Polls at most 500 times, sleeping 20 ms between tries, about ten seconds in all; the
            // final call reports the condition's state at the end instead of assuming a timeout
            // means failure.
            for (int i = 0; i < 500 && !condition(); ++i)
            {
                Thread.Sleep(20);
            }
            return condition();
        }

        static int Count(string log, string entry)
        {
            // Escaping makes brackets and dots in an entry match literally; the count is of
            // non-overlapping occurrences in the whole log.
            return Regex.Matches(log, Regex.Escape(entry)).Count;
        }

        /// <summary>
        /// The manager's private link field, read and replaced by the tests that cut or swap the
        /// link.
        /// </summary>
        static readonly FieldInfo link = typeof(ConnectionManager).GetField("interop", BindingFlags.NonPublic | BindingFlags.Instance);

        [Fact]
        public async Task ConnectAsksModeAndReplaysMappings()
        {
            var manager = await ConnectionManager.GetInstanceAsync();
            Assert.True(WaitFor(() => manager.Log.Contains("Files refreshed")));
            Assert.True(manager.IsConnected);
            Assert.Contains("] Connected", manager.Log);
            Assert.Contains("Mapped AlneRa to ", manager.Log);
            var logPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                       "Flight Tools", "AlneRa", "ConnectionManager.log");
            // FileShare.ReadWrite lets this read open succeed even if the log file is still open
            // for writing elsewhere.
            using (var reader = new StreamReader(new FileStream(logPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                Assert.Contains("Connected", reader.ReadToEnd());
            }
        }

        [Fact]
        public async Task FileRequestsAreAnswered()
        {
            var manager = Connected();
            await manager.AddFileMappingAsync("/tmp/addon7", "Addon7");
            await manager.FileRefreshAsync();
            await manager.FileUnlockAsync();
            await manager.TestCommandAsync();
            Assert.Contains("Mapped Addon7 to /tmp/addon7", manager.Log);
            Assert.Contains("Files unlocked", manager.Log);
            Assert.Contains("Test command", manager.Log);
        }

        [Fact]
        public async Task GameModesSwitchAndLoadFlights()
        {
            var manager = Connected();
            await manager.SetCurrentGameModeAsync(GameMode.MissionEditing);
            // The viewer flight is found through the replayed Content mapping.
            Assert.Contains(Path.Combine("Content", "ViewerSimFlight.flt"), manager.Log);
            await manager.TestCommandAsync();
            Assert.Equal(GameMode.MissionEditing, manager.GameMode);
            await manager.SetCurrentGameModeAsync(GameMode.MissionTesting);
            Assert.Equal(GameMode.MissionTesting, manager.GameMode);
            await manager.SetCurrentGameModeAsync(GameMode.Playing);
            Assert.Contains(@"Flight loaded from Core\flights\other\fltsim.flt", manager.Log);
            await manager.TestCommandAsync();
            Assert.Equal(GameMode.Playing, manager.GameMode);
            // Leaving Playing straight for MissionTesting is refused with an exception.
            await Assert.ThrowsAsync<Exception>(() => manager.SetCurrentGameModeAsync(GameMode.MissionTesting));
        }

        [Fact]
        public async Task MissionsLoadInEditingMode()
        {
            var manager = Connected();
            // "<Mission/>" is ten characters long, which is what the log line below reports;
            // loading a mission also switches the mode to MissionEditing.
            await manager.LoadMissionXmlAsync("<Mission/>");
            Assert.Equal(GameMode.MissionEditing, manager.GameMode);
            await manager.LoadMissionAsync(@"Addon7\Missions\Test.xml");
            await manager.SetCurrentGameModeAsync(GameMode.Playing);
            Assert.Contains("Mission loaded from XML (10 characters)", manager.Log);
            Assert.Contains(@"Mission loaded from Addon7\Missions\Test.xml", manager.Log);
        }

        [Fact]
        public async Task PositionIsSetInDegreesAndMeters()
        {
            var manager = Connected();
            await manager.SetSimPositionAsync(47.5, -122.25, 100.0);
            Assert.Equal(47.5, await manager.GetSimStateAsync("WorldState", "Latitude", Unit.DEGREES, 0), 9);
            // The position is set as 47.5° and -122.25° and 100 m and read back in other units:
            // -122.25 × π / 180 ≈ -2.133665 rad, and 100 m / 0.3048 ≈ 328.084 ft.
            Assert.Equal(-2.133665, await manager.GetSimStateAsync("WorldState", "Longitude", Unit.RADIANS, 0), 6);
            Assert.Equal(328.084, await manager.GetSimStateAsync("WorldState", "Altitude", Unit.FEET, 0), 3);
        }

        [Fact]
        public async Task ManyValuesComeBackInInputOrder()
        {
            var manager = Connected();
            // 30.48 m is exactly 100 ft, the first value expected below.
            await manager.SetSimPositionAsync(10.0, 20.0, 30.48);
            var values = await manager.GetSimStatesAsync(new[]
            {
                new SimStateParams("WorldState", "Altitude", Unit.FEET, 0),
                new SimStateParams("EngineSystem", "NumberOfEngines", Unit.NUMBER, 0),
                new SimStateParams("WorldState", "Latitude", Unit.DEGREES, 0),
            });
            // Results follow the order of the requests, not their grouping; rounding to nine
            // digits absorbs floating-point error from the unit conversions.
            Assert.Equal(new[] { 100.0, 1.0, 10.0 }, values.Select((x) => Math.Round(x, 9)));
        }

        [Fact]
        public void FailingLinkIsRetriedOncePerSecond()
        {
            var manager = Connected();
            var interop = link.GetValue(manager);
            int before = Count(manager.Log, "Unexpected exception");
            // Without a link every pass of the connection loop throws.
            link.SetValue(manager, null);
            Thread.Sleep(1500);
            link.SetValue(manager, interop);
            // Over 1.5 s, a retry once per second gives one or two new failure entries, depending
            // on where the first pass falls.
            Assert.InRange(Count(manager.Log, "Unexpected exception") - before, 1, 2);
        }

        [Fact]
        public void RequestAwaitingItsReplyFailsWhenTheLinkDrops()
        {
            var manager = Connected();
            var interop = link.GetValue(manager);
            var response = interop.GetType().GetField("Response", BindingFlags.NonPublic | BindingFlags.Instance);
            var handler = response.GetValue(interop);
            // The simulator takes the request, and its reply is lost with the link (as are the
            // replay's, which none awaits).
            var lost = new ManualResetEventSlim();
            // The swapped handler swallows every reply; the event is set only by a reply whose id
            // is not -1, that is, one some request awaits.
            response.SetValue(interop, (Action<int, object>)((id, payload) => { if (id != -1) lost.Set(); }));
            var unlock = manager.FileUnlockAsync();
            Assert.True(lost.Wait(10000));
            // The original handler is restored before the link drops, so the reconnection
            // afterwards works normally.
            response.SetValue(interop, handler);
            interop.GetType().GetMethod("Disconnect").Invoke(interop, null);
            ((Action)interop.GetType().GetField("Disconnected", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(interop))();
            // Wait wraps the task's failure in an AggregateException; its inner exception shows
            // that the pending request failed with NotConnectedException.
            var failure = Assert.Throws<AggregateException>(() => unlock.Wait(10000));
            Assert.IsType<NotConnectedException>(failure.InnerException);
        }

        [Fact]
        public void MappingAddedDuringReplayDoesNotEndIt()
        {
            var manager = Connected();
            int refreshes = Count(manager.Log, "Files refreshed");
            int failures = Count(manager.Log, "Unexpected exception");
            // On the replay's first entry, on the replaying thread, one more mapping is added.
            PropertyChangedEventHandler addOne = null;
            addOne = (sender, e) =>
            {
                // Fires on the first log line reporting a mapping, which is the replay's first
                // entry.
                if (e.PropertyName == "Log" && manager.Log.Split('\n').Last().Contains("] Mapped "))
                {
                    // The handler removes itself before adding, so the added mapping's own log
                    // line cannot trigger a second addition.
                    manager.PropertyChanged -= addOne;
                    manager.AddFileMappingAsync("/tmp/late7", "Late7");
                }
            };
            manager.PropertyChanged += addOne;
            // Dropping the link makes the manager reconnect and replay its mappings, during which
            // the handler above fires.
            link.GetValue(manager).GetType().GetMethod("Disconnect").Invoke(link.GetValue(manager), null);
            // The late mapping's own refresh and the replay's.
            Assert.True(WaitFor(() => Count(manager.Log, "Files refreshed") >= refreshes + 2));
            // No new failure entries: the mapping added mid-replay must not break the replay.
            Assert.Equal(failures, Count(manager.Log, "Unexpected exception"));
            Assert.Contains("Mapped Late7 to /tmp/late7", manager.Log);
        }
    }
}
