/*
 * Exposes the engine count as one NUMBER value requested from subsystem EngineSystem at index 0.
 */
namespace AlneRa
{
    public class EngineSystemState : SimSubsystemState
    {
        public UnitValue NumberOfEngines { get; private set; }

        public EngineSystemState()
            : base("EngineSystem", 0)
        {
            NumberOfEngines = new UnitValue(Unit.NUMBER);

            AddStates();
        }
    }
}
