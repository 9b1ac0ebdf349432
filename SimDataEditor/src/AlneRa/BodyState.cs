/*
 * Declares g-force, velocity, acceleration and weight values as UnitValue properties that are
 * fetched through ConnectionManager. The constructor gives each property its unit and then calls
 * AddStates, which makes one request entry per property under subsystem BodyState at index 0,
 * unless an attribute names another subsystem or property. Update in the base class later replaces
 * the values.
 */
using System.ComponentModel;

namespace AlneRa
{
    public class BodyState : SimSubsystemState
    {
        /// <summary>
        /// Category only groups properties under headings in a property grid; AddStates and Update
        /// read just the two Sim attributes, so it does not change what is requested.
        /// </summary>
        [Category("GForce")]
        public UnitValue GForce { get; private set; }
        [Category("GForce")]
        public UnitValue GForceLat { get; private set; }
        [Category("GForce")]
        public UnitValue GForceLon { get; private set; }

        [Category("Velocity")]
        public UnitValue VelocityX { get; private set; }
        [Category("Velocity")]
        public UnitValue VelocityY { get; private set; }
        [Category("Velocity")]
        public UnitValue VelocityZ { get; private set; }
        [Category("Velocity")]
        public UnitValue PitchVelocity { get; private set; }
        [Category("Velocity")]
        public UnitValue HeadingVelocity { get; private set; }
        [Category("Velocity")]
        public UnitValue BankVelocity { get; private set; }

        [Category("Acceleration")]
        public UnitValue AccelerationX { get; private set; }
        [Category("Acceleration")]
        public UnitValue AccelerationY { get; private set; }
        [Category("Acceleration")]
        public UnitValue AccelerationZ { get; private set; }
        [Category("Acceleration")]
        public UnitValue PitchAcceleration { get; private set; }
        [Category("Acceleration")]
        public UnitValue HeadingAcceleration { get; private set; }
        [Category("Acceleration")]
        public UnitValue BankAcceleration { get; private set; }

        /// <summary>
        /// TotalWeight and EmptyWeight are requested from subsystem MassProperties under their own
        /// names, still at index 0.
        /// </summary>
        [Category("Mass")]
        [SimSubsystemName("MassProperties")] 
        public UnitValue TotalWeight { get; private set; }

        [Category("Mass")]
        [SimSubsystemName("MassProperties")]
        public UnitValue EmptyWeight { get; private set; }

        /// <summary>
        /// Both names are replaced, so the request key is Payload / GetPayloadWeight rather than
        /// BodyState / PayloadWeight.
        /// </summary>
        [Category("Mass")]
        [SimSubsystemName("Payload")]
        [SimPropertyName("GetPayloadWeight")]
        public UnitValue PayloadWeight { get; private set; }

        public BodyState()
            : base("BodyState", 0)
        {
            // The unit set here is the one AddStates registers, and Update keeps it when it
            // replaces a value.
            GForce = new UnitValue(Unit.G);
            GForceLat = new UnitValue(Unit.G);
            GForceLon = new UnitValue(Unit.G);
            VelocityX = new UnitValue(Unit.FEET_PER_SECOND);
            VelocityY = new UnitValue(Unit.FEET_PER_SECOND);
            VelocityZ = new UnitValue(Unit.FEET_PER_SECOND);
            PitchVelocity = new UnitValue(Unit.RADIANS_PER_SECOND);
            HeadingVelocity = new UnitValue(Unit.RADIANS_PER_SECOND);
            BankVelocity = new UnitValue(Unit.RADIANS_PER_SECOND);
            AccelerationX = new UnitValue(Unit.FEET_PER_SECOND_SQUARED);
            AccelerationY = new UnitValue(Unit.FEET_PER_SECOND_SQUARED);
            AccelerationZ = new UnitValue(Unit.FEET_PER_SECOND_SQUARED);
            PitchAcceleration = new UnitValue(Unit.RADIANS_PER_SECOND_SQUARED);
            HeadingAcceleration = new UnitValue(Unit.RADIANS_PER_SECOND_SQUARED);
            BankAcceleration = new UnitValue(Unit.RADIANS_PER_SECOND_SQUARED);
            TotalWeight = new UnitValue(Unit.POUNDS);
            EmptyWeight = new UnitValue(Unit.POUNDS);
            PayloadWeight = new UnitValue(Unit.POUNDS);

            // Must come after every assignment above, because AddStates reads each property's
            // units and a null property would throw.
            AddStates();
        }
    }
}
