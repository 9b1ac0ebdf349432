// Stand-in for the link to the running simulator (Interop), which ConnectionManager drives. The
// simulator host is not rebuilt: this class plays a small simulated one in-process. It connects at
// once, keeps the file mappings, the editing mode and the aircraft's position it is told, answers
// every request id once from that state, and reports each request (flight, mission, slew, ...)
// through Status, so it shows in ConnectionManager.Log. Status and the connection events are
// raised on the calling thread as the request is taken; replies come later on the thread pool, as
// from another process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace AlneRa
{
    public class Interop : IDisposable
    {
        public event Action<string> Status;
        public event Action Connected;
        public event Action Disconnected;
        public event Action<int, object> Response;

        private readonly object sync = new object();
        private bool connected;

        // The simulated state.
        private readonly List<Tuple<string, string>> mappings = new List<Tuple<string, string>>();
        private bool missionEditing;
        // Radians and feet, as SendSetSimPosition takes them.
        private double latitude, longitude, altitude;
        // The simulated aircraft has one engine (with its propeller) and two fuel tanks.
        private const int EngineCount = 1;
        private const int TankCount = 2;

        public void Dispose()
        {
        }

        public bool CheckConnection()
        {
            return connected;
        }

        public bool Connect()
        {
            connected = true;
            Status?.Invoke("Simulator found (stand-in)");
            Connected?.Invoke();
            return true;
        }

        public bool IsConnected()
        {
            return connected;
        }

        /// <summary>
        /// The caller's own disconnect (ConnectionManager's finalizer): no event comes back, as
        /// Disconnected tells of a link the simulator dropped, which this one never does.
        /// </summary>
        public void Disconnect()
        {
            connected = false;
        }

        public void SendAddFileMapping(int id, string physicalPath, string virtualPath)
        {
            lock (sync) mappings.Add(new Tuple<string, string>(physicalPath, virtualPath));
            Reply(id, null, string.Format("Mapped {0} to {1}", virtualPath, physicalPath));
        }

        public void SendFileRefresh(int id)
        {
            int count;
            lock (sync) count = mappings.Count;
            Reply(id, null, string.Format("Files refreshed ({0} mappings)", count));
        }

        public void SendFileUnlock(int id)
        {
            Reply(id, null, "Files unlocked");
        }

        public void SendTest(int id)
        {
            Reply(id, null, "Test command");
        }

        public void SendIsInMissionEditingMode(int id)
        {
            Reply(id, missionEditing, null);
        }

        public void SendLoadFlight(int id, string flightVirtualPath)
        {
            // A flight under a mapped virtual root is read from the physical folder mapped to it.
            string source = flightVirtualPath;
            lock (sync)
            {
                var mapping = mappings.LastOrDefault((x) => flightVirtualPath.StartsWith(x.Item2 + @"\", StringComparison.OrdinalIgnoreCase));
                if (mapping != null)
                {
                    source = Path.Combine(mapping.Item1, flightVirtualPath.Substring(mapping.Item2.Length + 1).Replace('\\', Path.DirectorySeparatorChar));
                }
            }
            Reply(id, null, "Flight loaded from " + source);
        }

        public void SendEnableSlew(int id, bool enableSlew)
        {
            Reply(id, null, "Slew " + (enableSlew ? "on" : "off"));
        }

        public void SendEnableMissionEditingMode(int id, bool enableMissionEditingMode)
        {
            missionEditing = enableMissionEditingMode;
            Reply(id, null, "Mission editing " + (enableMissionEditingMode ? "on" : "off"));
        }

        public void SendLoadMissionXml(int id, string missionXml)
        {
            Reply(id, null, string.Format("Mission loaded from XML ({0} characters)", missionXml.Length));
        }

        public void SendLoadMission(int id, string missionPath)
        {
            Reply(id, null, "Mission loaded from " + missionPath);
        }

        public void SendSetSimPosition(int id, double latitudeInRadians, double longitudeInRadians, double altitudeInFeet)
        {
            lock (sync)
            {
                latitude = latitudeInRadians;
                longitude = longitudeInRadians;
                altitude = altitudeInFeet;
            }
            Reply(id, null, "Position set");
        }

        public void SendGetSimState(int id, string subSystem, string prop, Unit units, int index)
        {
            Reply(id, Read(subSystem, prop, units), null);
        }

        public void SendGetSimStates(int id, IEnumerable<SimStateParams> inputs)
        {
            IList<double> values = inputs.Select((x) => Read(x.subSystem, x.prop, x.units)).ToList();
            Reply(id, values, null);
        }

        /// <summary>
        /// A value of the simulated state in the unit asked for, the same for every index. What the
        /// state doesn't hold reads 0, as for an aircraft at rest.
        /// </summary>
        private double Read(string subSystem, string prop, Unit units)
        {
            UnitValue value;
            lock (sync)
            {
                switch (subSystem + "." + prop)
                {
                    case "WorldState.Latitude": value = Value(latitude, Unit.RADIANS); break;
                    case "WorldState.Longitude": value = Value(longitude, Unit.RADIANS); break;
                    case "WorldState.Altitude": value = Value(altitude, Unit.FEET); break;
                    // The ground is at sea level everywhere.
                    case "WorldState.HeightAboveGround": value = Value(altitude, Unit.FOOT_ABOVE_GROUND); break;
                    case "WorldState.IsOnGround": value = Value(altitude <= 0 ? 1 : 0, Unit.BOOL); break;
                    case "EngineSystem.NumberOfEngines": value = Value(EngineCount, Unit.NUMBER); break;
                    case "FuelSystem.GetCountOfTanks": value = Value(TankCount, Unit.NUMBER); break;
                    default: value = Value(0, units); break;
                }
            }
            return value.ConvertTo(units).GetValue();
        }

        private static UnitValue Value(double number, Unit units)
        {
            var value = new UnitValue(units);
            value.op_Assign(number);
            return value;
        }

        private void Reply(int id, object payload, string status)
        {
            if (status != null)
            {
                Status?.Invoke(status);
            }
            ThreadPool.QueueUserWorkItem((state) => Response?.Invoke(id, payload));
        }
    }
}
