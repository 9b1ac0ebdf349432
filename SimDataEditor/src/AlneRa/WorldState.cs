/*
 * Holds position, attitude, ground state, velocities and speeds, requested from subsystem
 * WorldState at index 0. Angles, latitude and longitude included, are kept in radians and
 * distances and speeds in feet, and the constructor sets these units before AddStates registers
 * each property.
 */
namespace AlneRa
{
    public class WorldState : SimSubsystemState
    {
        public UnitValue Latitude { get; private set; }
        public UnitValue Longitude { get; private set; }
        public UnitValue Altitude { get; private set; }
        public UnitValue Pitch { get; private set; }
        public UnitValue Bank { get; private set; }
        public UnitValue Heading { get; private set; }

        public UnitValue IsOnGround { get; private set; }
        public UnitValue HeightAboveGround { get; private set; }
        public UnitValue HeadingMagnetic { get; private set; }
        public UnitValue MagneticVariation { get; private set; }

        /// <summary>
        /// These share names with BodyState's velocities but are requested under subsystem
        /// WorldState instead.
        /// </summary>
        public UnitValue VelocityX { get; private set; }
        public UnitValue VelocityY { get; private set; }
        public UnitValue VelocityZ { get; private set; }
        public UnitValue PitchVelocity { get; private set; }
        public UnitValue HeadingVelocity { get; private set; }
        public UnitValue BankVelocity { get; private set; }
        public UnitValue GroundSpeed { get; private set; }
        public UnitValue SurfaceRelativeSpeed { get; private set; }

        public UnitValue IsAvatar { get; private set; }

        public WorldState()
                : base("WorldState", 0)
        {
            // MainWindow's copy handlers read these angles back in radians.
            Latitude = new UnitValue(Unit.RADIANS);
            Longitude = new UnitValue(Unit.RADIANS);
            Altitude = new UnitValue(Unit.FEET);
            Pitch = new UnitValue(Unit.RADIANS);
            Bank = new UnitValue(Unit.RADIANS);
            Heading = new UnitValue(Unit.RADIANS);

            // Flags such as IsOnGround and IsAvatar use Unit.BOOL and arrive as doubles like the
            // rest.
            IsOnGround = new UnitValue(Unit.BOOL);
            // HeightAboveGround uses FOOT_ABOVE_GROUND, not the FEET used by Altitude.
            HeightAboveGround = new UnitValue(Unit.FOOT_ABOVE_GROUND);
            HeadingMagnetic = new UnitValue(Unit.RADIANS);
            MagneticVariation = new UnitValue(Unit.RADIANS);

            VelocityX = new UnitValue(Unit.FEET_PER_SECOND);
            VelocityY = new UnitValue(Unit.FEET_PER_SECOND);
            VelocityZ = new UnitValue(Unit.FEET_PER_SECOND);
            PitchVelocity = new UnitValue(Unit.RADIANS_PER_SECOND);
            HeadingVelocity = new UnitValue(Unit.RADIANS_PER_SECOND);
            BankVelocity = new UnitValue(Unit.RADIANS_PER_SECOND);
            GroundSpeed = new UnitValue(Unit.FEET_PER_SECOND);
            SurfaceRelativeSpeed = new UnitValue(Unit.FEET_PER_SECOND);
            IsAvatar = new UnitValue(Unit.BOOL);

            // Registers all nineteen properties, each of which must already hold a UnitValue.
            AddStates();
        }
    }
}
