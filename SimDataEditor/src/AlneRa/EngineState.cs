/*
 * Holds one engine's values, one instance per engine index, each requested from subsystem Engine
 * under the property's own name. The index passed to the constructor goes into every request
 * entry, including the two fuel values that are routed to subsystem FuelSystem, so those are asked
 * for by engine index there. As in the other state classes, every property gets its unit first and
 * AddStates runs last.
 */
namespace AlneRa
{
    public class EngineState : SimSubsystemState
    {
        public UnitValue StarterSwitch { get; private set; }
        public UnitValue Starter { get; private set; }
        public UnitValue ThrottlePercent { get; private set; }
        public UnitValue RPM { get; private set; }
        public UnitValue ShaftTorque { get; private set; }
        public UnitValue Combustion { get; private set; }
        public UnitValue OilPressure { get; private set; }
        public UnitValue OilTemperature { get; private set; }
        public UnitValue AccumulatedTime { get; private set; }
        public UnitValue RatedPower { get; private set; }
        public UnitValue RatedOmega { get; private set; }
        public UnitValue MixtureLeverPercent { get; private set; }
        public UnitValue MixtureRatio { get; private set; }
        public UnitValue ManifoldPressure { get; private set; }
        public UnitValue ShaftPower { get; private set; }
        public UnitValue PercentPower { get; private set; }
        public UnitValue LeftMagnetoSwitch { get; private set; }
        public UnitValue RightMagnetoSwitch { get; private set; }
        public UnitValue LeftMagnetoFailed { get; private set; }
        public UnitValue RightMagnetoFailed { get; private set; }
        public UnitValue LeftMagneto { get; private set; }
        public UnitValue RightMagneto { get; private set; }
        public UnitValue CylinderHeadTemperature { get; private set; }
        public UnitValue TurboWastegate { get; private set; }

        /// <summary>
        /// Subsystem and property name are both replaced, but the index stays this engine's index.
        /// </summary>
        [SimSubsystemName("FuelSystem")]
        [SimPropertyName("UsableFuelByEngineIndex")]
        public UnitValue UsableFuel { get; private set; }
        [SimSubsystemName("FuelSystem")]
        [SimPropertyName("FuelFlowByEngineIndex")]
        public UnitValue FuelFlow { get; private set; }

        public EngineState(int index)
            : base("Engine", index)
        {
            // Switch and magneto states use Unit.BOOL and arrive as doubles like every other
            // value.
            StarterSwitch = new UnitValue(Unit.BOOL);
            Starter = new UnitValue(Unit.BOOL);
            ThrottlePercent = new UnitValue(Unit.PERCENT);
            RPM = new UnitValue(Unit.RPM);
            ShaftTorque = new UnitValue(Unit.FOOT_POUNDS);
            Combustion = new UnitValue(Unit.PERCENT);
            OilPressure = new UnitValue(Unit.POUND_FORCE_PER_SQUARE_INCH);
            OilTemperature = new UnitValue(Unit.FAHRENHEIT);
            AccumulatedTime = new UnitValue(Unit.SECONDS);
            RatedPower = new UnitValue(Unit.WATTS);
            RatedOmega = new UnitValue(Unit.RADIANS_PER_SECOND);
            MixtureLeverPercent = new UnitValue(Unit.PERCENT);
            // MixtureRatio alone uses PERCENT32; the other percentages use PERCENT.
            MixtureRatio = new UnitValue(Unit.PERCENT32);
            ManifoldPressure = new UnitValue(Unit.INCHES_OF_MERCURY);
            ShaftPower = new UnitValue(Unit.WATTS);
            PercentPower = new UnitValue(Unit.PERCENT);
            LeftMagnetoSwitch = new UnitValue(Unit.BOOL);
            RightMagnetoSwitch = new UnitValue(Unit.BOOL);
            LeftMagnetoFailed = new UnitValue(Unit.BOOL);
            RightMagnetoFailed = new UnitValue(Unit.BOOL);
            LeftMagneto = new UnitValue(Unit.BOOL);
            RightMagneto = new UnitValue(Unit.BOOL);
            CylinderHeadTemperature = new UnitValue(Unit.FAHRENHEIT);
            TurboWastegate = new UnitValue(Unit.PERCENT);
            UsableFuel = new UnitValue(Unit.GALLONS);
            // Fuel flow is a weight per hour, while UsableFuel above is a volume in gallons.
            FuelFlow = new UnitValue(Unit.POUNDS_PER_HOUR);

            // Runs last so that every property already holds a UnitValue whose units it can read.
            AddStates();
        }
    }
}
