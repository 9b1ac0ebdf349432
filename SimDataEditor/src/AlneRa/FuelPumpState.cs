/*
 * Holds one fuel pump's RPM and on flag, requested from subsystem FuelSystem at the pump index
 * given to the constructor.
 */
namespace AlneRa
{
    public class FuelPumpState : SimSubsystemState
    {
        public UnitValue GetElectricPumpRPM { get; private set; }
        public UnitValue IsPumpOn { get; private set; }

        public FuelPumpState(int index)
            : base("FuelSystem", index)
        {
            GetElectricPumpRPM = new UnitValue(Unit.NUMBER);
            IsPumpOn = new UnitValue(Unit.BOOL);

            AddStates();
        }
    }
}
