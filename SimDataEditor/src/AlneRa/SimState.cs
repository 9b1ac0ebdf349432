/*
 * Gathers a simulated vehicle's state into one object for an Xceed WPF PropertyGrid. It holds four
 * fixed state groups and four lists of per-item states: engines, propellers, fuel tanks and fuel
 * pumps. Each call to Update refreshes the fixed groups first. It then resizes the lists to the
 * counts read from those groups and raises PropertyChanged for every slot that was added or
 * removed. Last, it refreshes every item left in the lists. Until Update has run once, all the
 * indexed properties return null.
 */
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
using System.Collections.Generic;
using System.ComponentModel;

namespace AlneRa
{
    public class SimState : INotifyPropertyChanged
    {
        /// <summary>
        /// ExpandableObject lets the grid open the nested object and edit its own properties in
        /// place, instead of showing one summary value.
        /// </summary>
        [ExpandableObject]
        public BodyState BodyState { get; private set; }
        [ExpandableObject]
        public WorldState WorldState { get; private set; }
        [ExpandableObject]
        public EngineSystemState EngineSystemState { get; private set; }
        [ExpandableObject]
        public FuelSystemState FuelSystemState { get; private set; }

        /// <summary>
        /// Each indexed property exposes one list slot as a fixed, named property that the grid can
        /// bind to. It returns null while the list is shorter than the slot. For example, with one
        /// engine, EngineState0 returns the engine and EngineState1 returns null.
        /// </summary>
        [ExpandableObject]
        public EngineState EngineState0
        {
            get
            {
                if (engineStates.Count < 1) return null;
                return engineStates[0];
            }
        }

        [ExpandableObject]
        public EngineState EngineState1
        {
            get
            {
                if (engineStates.Count < 2) return null;
                return engineStates[1];
            }
        }

        [ExpandableObject]
        public PropellerState PropellerState0
        {
            get
            {
                if (propellerStates.Count < 1) return null;
                return propellerStates[0];
            }
        }

        [ExpandableObject]
        public PropellerState PropellerState1
        {
            get
            {
                if (propellerStates.Count < 2) return null;
                return propellerStates[1];
            }
        }

        [ExpandableObject]
        public FuelTankState FuelTankState0
        {
            get
            {
                if (fuelTankStates.Count < 1) return null;
                return fuelTankStates[0];
            }
        }

        [ExpandableObject]
        public FuelTankState FuelTankState1
        {
            get
            {
                if (fuelTankStates.Count < 2) return null;
                return fuelTankStates[1];
            }
        }

        [ExpandableObject]
        public FuelTankState FuelTankState2
        {
            get
            {
                if (fuelTankStates.Count < 3) return null;
                return fuelTankStates[2];
            }
        }

        [ExpandableObject]
        public FuelTankState FuelTankState3
        {
            get
            {
                if (fuelTankStates.Count < 4) return null;
                return fuelTankStates[3];
            }
        }

        [ExpandableObject]
        public FuelPumpState FuelPumpState0
        {
            get
            {
                if (fuelPumpStates.Count < 1) return null;
                return fuelPumpStates[0];
            }
        }

        [ExpandableObject]
        public FuelPumpState FuelPumpState1
        {
            get
            {
                if (fuelPumpStates.Count < 2) return null;
                return fuelPumpStates[1];
            }
        }

        /// <summary>
        /// The lists are private and readonly, so only Update changes their contents. They start
        /// empty, which is why the indexed getters return null before the first Update.
        /// </summary>
        private readonly List<EngineState> engineStates = new List<EngineState>();
        private readonly List<PropellerState> propellerStates = new List<PropellerState>();
        private readonly List<FuelTankState> fuelTankStates = new List<FuelTankState>();
        private readonly List<FuelPumpState> fuelPumpStates = new List<FuelPumpState>();
        /// <summary>
        /// Only the four fixed groups are created here; the per-item lists stay empty until Update
        /// reads the counts.
        /// </summary>
        public SimState()
        {
            BodyState = new BodyState();
            WorldState = new WorldState();
            EngineSystemState = new EngineSystemState();
            FuelSystemState = new FuelSystemState();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The info string must match a property name exactly, such as "FuelTankState2", or the
        /// grid will not refresh that property.
        /// </summary>
        protected void NotifyPropertyChanged(string info)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }

        public void Update()
        {
            // The groups are refreshed before any count is read, so NumberOfEngines and
            // NumberOfFuelTanks give this cycle's values.
            BodyState.UpdateStates();
            WorldState.UpdateStates();
            EngineSystemState.UpdateStates();
            FuelSystemState.UpdateStates();

            // Update the number of engine and propeller states.
            int oldCount = engineStates.Count;
            // The cast drops any fraction. A negative count skips both the resizing and the
            // notifications, so the lists stay as they were.
            int newCount = (int)EngineSystemState.NumberOfEngines.GetValue();
            if (newCount >= 0)
            {
                if (newCount < oldCount)
                {
                    // Remove the excess engine and propeller states.
                    engineStates.RemoveRange(newCount, oldCount - newCount);
                    // Engines and propellers are resized by the same range, which keeps the two
                    // lists the same length and paired by index.
                    propellerStates.RemoveRange(newCount, oldCount - newCount);
                }
                else if (newCount > oldCount)
                {
                    // Add new engine and propeller states.
                    for (int iii = oldCount; iii < newCount; ++iii)
                    {
                        // Each new item gets its list index, so item iii matches slot iii.
                        engineStates.Add(new EngineState(iii));
                        propellerStates.Add(new PropellerState(iii));
                    }
                }

                // Notify the UI of change in engine and propeller states.
                for (int iii = System.Math.Min(newCount, oldCount); iii < System.Math.Max(newCount, oldCount); ++iii)
                {
                    NotifyPropertyChanged(string.Format("EngineState{0}", iii));
                    NotifyPropertyChanged(string.Format("PropellerState{0}", iii));
                }
            }

            // Update the number of fuel tank states.
            int oldFuelCount = fuelTankStates.Count;
            // Fuel tanks follow the same resize-then-notify steps as the engines, with their own
            // count.
            int newFuelCount = (int)FuelSystemState.NumberOfFuelTanks.GetValue();
            if (newFuelCount >= 0)
            {
                if (newFuelCount < oldFuelCount)
                {
                    // Remove the excess fuel tank states.
                    fuelTankStates.RemoveRange(newFuelCount, oldFuelCount - newFuelCount);
                }
                else if (newFuelCount > oldFuelCount)
                {
                    // Add new fuel tank states.
                    for (int iii = oldFuelCount; iii < newFuelCount; ++iii)
                    {
                        // The new tank gets its list index, matching the FuelTankState slot that
                        // will expose it.
                        fuelTankStates.Add(new FuelTankState(iii));
                    }
                }

                // Notify the UI of change in fuel tank states.
                for (int iii = System.Math.Min(newFuelCount, oldFuelCount); iii < System.Math.Max(newFuelCount, oldFuelCount); ++iii)
                {
                    // Removed or added tank slots are announced so the grid re-reads them and
                    // shows either the new tank or null.
                    NotifyPropertyChanged(string.Format("FuelTankState{0}", iii));
                }
            }

            // The pump count is a constant, not a value read from state. The first Update adds two
            // pumps, and later calls find the count unchanged.
            const int NUM_FUEL_PUMPS = 2;

            // Update the number of fuel pump states.
            int oldFuelPumpCount = fuelPumpStates.Count;
            int newFuelPumpCount = NUM_FUEL_PUMPS;
            if (newFuelPumpCount >= 0)
            {
                if (newFuelPumpCount < oldFuelPumpCount)
                {
                    // Remove the excess fuel pump states.
                    fuelPumpStates.RemoveRange(newFuelPumpCount, oldFuelPumpCount - newFuelPumpCount);
                }
                else if (newFuelPumpCount > oldFuelPumpCount)
                {
                    // Add new fuel pump states.
                    for (int iii = oldFuelPumpCount; iii < newFuelPumpCount; ++iii)
                    {
                        fuelPumpStates.Add(new FuelPumpState(iii));
                    }
                }

                // Notify the UI of change in fuel pump states.
                for (int iii = System.Math.Min(newFuelPumpCount, oldFuelPumpCount); iii < System.Math.Max(newFuelPumpCount, oldFuelPumpCount); ++iii)
                {
                    NotifyPropertyChanged(string.Format("FuelPumpState{0}", iii));
                }
            }

            // Update all the existing engine and propeller states
            foreach (var engineState in engineStates)
            {
                // These per-item refreshes run after the resizing, so items created in this call
                // are refreshed before Update returns. Removed items are no longer refreshed.
                engineState.UpdateStates();
            }
            foreach (var propellerState in propellerStates)
            {
                propellerState.UpdateStates();
            }

            // Update all the existing fuel pump states
            foreach (var fuelPumpState in fuelPumpStates)
            {
                // Pumps are refreshed before tanks; the per-item lists run in the order engines,
                // propellers, pumps, tanks.
                fuelPumpState.UpdateStates();
            }

            // Update all the existing fuel tank states
            foreach (var fuelTankState in fuelTankStates)
            {
                // Each tank still in the list is refreshed once per Update.
                fuelTankState.UpdateStates();
            }
        }
    }
}
