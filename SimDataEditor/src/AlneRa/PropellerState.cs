/*
 * Declares one propeller's readings as unit-tagged properties, each given its unit in the
 * constructor before AddStates runs. The index goes to the base constructor along with the
 * subsystem name Propeller.
 */
namespace AlneRa
{
    /// <summary>
    /// One propeller, selected by index. Every property name is sent as written.
    /// </summary>
    public class PropellerState : SimSubsystemState
    {

        public UnitValue Beta { get; private set; }
        public UnitValue AdvanceRatio { get; private set; }
        public UnitValue RotationAngle { get; private set; }
        public UnitValue Speed { get; private set; }
        public UnitValue RpmPercent { get; private set; }
        public UnitValue MaxRpmPercent { get; private set; }
        public UnitValue PowerCf { get; private set; }
        public UnitValue ThrustEfficiency { get; private set; }
        public UnitValue Thrust { get; private set; }
        public UnitValue InducedVelocity { get; private set; }
        public UnitValue LeverPercent { get; private set; }

        /// <summary>
        /// No property here carries a SimSubsystemName or SimPropertyName attribute, unlike the
        /// FuelSystem values in EngineState, so every value uses the Propeller subsystem and its
        /// written name.
        /// </summary>
        public PropellerState(int index)
            : base("Propeller", index)
        {
            Beta = new UnitValue(Unit.RADIANS);
            // AdvanceRatio, PowerCf and ThrustEfficiency are given Unit.G, the same unit BodyState
            // uses for its g-force values.
            AdvanceRatio = new UnitValue(Unit.G);
            RotationAngle = new UnitValue(Unit.RADIANS);
            Speed = new UnitValue(Unit.RPM);
            RpmPercent = new UnitValue(Unit.PERCENT);
            MaxRpmPercent = new UnitValue(Unit.PERCENT);
            PowerCf = new UnitValue(Unit.G);
            ThrustEfficiency = new UnitValue(Unit.G);
            // Thrust uses POUNDS, the unit BodyState also gives to its weights.
            Thrust = new UnitValue(Unit.POUNDS);
            InducedVelocity = new UnitValue(Unit.FEET_PER_SECOND);
            LeverPercent = new UnitValue(Unit.PERCENT);

            // Must come after every property has been assigned.
            AddStates();
        }
    }
}
