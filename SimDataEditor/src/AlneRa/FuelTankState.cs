/*
 * Holds one tank's quantity, capacity, usable fuel and fill percentage, requested from subsystem
 * FuelSystem at the tank index, and a second class for the fuel system's tank count and selector
 * switch at index 0.
 */
namespace AlneRa
{
    public class FuelTankState : SimSubsystemState
    {
        public UnitValue TankQuantity { get; private set; }
        public UnitValue TankCapacity { get; private set; }
        /// <summary>
        /// Requested as UsableFuelByTankIndex, with the tank index as its index.
        /// </summary>
        [SimPropertyName("UsableFuelByTankIndex")]
        public UnitValue UsableFuel { get; private set; }
        public UnitValue TankQuantityPercent { get; private set; }

        public FuelTankState(int index)
            : base("FuelSystem", index)
        {
            TankQuantity = new UnitValue(Unit.GALLONS);
            TankCapacity = new UnitValue(Unit.GALLONS);
            UsableFuel = new UnitValue(Unit.GALLONS);
            TankQuantityPercent = new UnitValue(Unit.PERCENT);

            AddStates();
        }
    }

    public class FuelSystemState : SimSubsystemState
    {
        /// <summary>
        /// Requested as GetCountOfTanks; SelectorSwitchGet keeps its own name.
        /// </summary>
        [SimPropertyName("GetCountOfTanks")]
        public UnitValue NumberOfFuelTanks { get; private set; }
        public UnitValue SelectorSwitchGet { get; private set; }

        public FuelSystemState()
            : base("FuelSystem", 0)
        {
            NumberOfFuelTanks = new UnitValue(Unit.NUMBER);
            SelectorSwitchGet = new UnitValue(Unit.NUMBER);

            AddStates();
        }
    }
}
