/*
 * Pairs a double with a Unit tag, and turns it into display text or into the same quantity in
 * another unit. Unit members are numbered in order from 0, with a few aliases and one explicit
 * jump, and those integers index a name table that the static constructor fills once and ToString
 * reads. ConvertTo handles only lengths and angles, using two scale tables based on meters and
 * radians. It returns a new UnitValue and leaves the source alone, while op_Assign changes the
 * stored number in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace AlneRa
{
    /// <summary>
    /// Members without an initializer take the previous value plus one, starting at 0. Their
    /// integer values are array indexes into UnitNames, so inserting or reordering members shifts
    /// every later index.
    /// </summary>
    public enum Unit
    {
        /// <summary>
        /// METERS is 0, so an uninitialized or default(Unit) value is METERS.
        /// </summary>
        METERS, CENTIMETERS, KILOMETERS, MILLIMETERS,
        MILES, NMILES, DECIMILES, FEET, INCHES, YARDS,

        METERS_SQUARED, CENTIMETERS_SQUARED, KILOMETERS_SQUARED,
        MILLIMETERS_SQUARED, SQUARE_MILES, SQUARE_FEET, SQUARE_INCHES,
        SQUARE_YARDS,

        CUBIC_METERS, LITERS, GALLONS, QUARTS, CUBIC_CENTIMETERS, CUBIC_KILOMETERS,
        CUBIC_MILLIMETERS, CUBIC_MILES, CUBIC_FEET, CUBIC_INCHES, CUBIC_YARDS,

        KELVIN, RANKINE, FAHRENHEIT, CELSIUS,

        PART, HALF, THIRD, PERCENT, PERCENT_OVER_100, BEL, DECIBEL,
        MORE_THAN_A_HALF, TIMES, RATIO, NUMBER, SCALER, NONE, PERCENTAGE,

        PER_RADIAN, PER_DEGREE,

        /* Angle fractions */
        RADIANS, ROUNDS, DEGREES, GRADS, ANGL32,

        /* X per second */
        RADIANS_PER_SECOND, REVOLUTIONS_PER_MINUTE,
        /// <summary>
        /// RPM is an alias for the same value, 55, so MINUTES_PER_ROUND continues at 56 rather than
        /// 57.
        /// </summary>
        RPM = REVOLUTIONS_PER_MINUTE, MINUTES_PER_ROUND,
        NICE_MINUTES_PER_ROUND, DEGREES_PER_SECOND, METERS_PER_SECOND, METERS_PER_MINUTE,
        FEET_PER_SECOND, FEET_PER_MINUTE, KILOMETERS_PER_HOUR, KNOTS, MILES_PER_HOUR,

        PER_SECOND, PER_MINUTE, PER_HOUR,

        /* Pressure Units */
        PASCAL, KILOPASCAL, KGFSQCM, MILLIMETERS_OF_MERCURY,
        CENTIMETERS_OF_MERCURY,
        INCHES_OF_MERCURY, ATMOSPHERES, MILLIMETERS_OF_WATER,
        /// <summary>
        /// PSI and PSF are aliases that share the values of the long names (77 and 78), so they
        /// compare equal and index the same name slot.
        /// </summary>
        POUND_FORCE_PER_SQUARE_INCH, PSI = POUND_FORCE_PER_SQUARE_INCH,
        POUND_FORCE_PER_SQUARE_FOOT, PSF = POUND_FORCE_PER_SQUARE_FOOT,
        /// <summary>
        /// BARS is 79, so the explicit 83 leaves 80 to 82 without a member. SECONDS and everything
        /// after it count on from 84.
        /// </summary>
        BARS, HECTOPASCALS = 83,

        /* Time */
        SECONDS, MINUTES, HOURS, DAYS, YEARS,

        /* Power (Work) */
        WATTS, KILOWATTS, FT_LB_PER_SECOND, HORSEPOWER,

        /* Flow */
        METER_CUBED_PER_SECOND, GALLONS_PER_HOUR, LITERS_PER_HOUR, KILOGRAMS_PER_SECOND,
        POUNDS_PER_HOUR,

        KILOGRAMS, POUNDS, SLUGS, SLUG_FEET_SQUARED, KILOGRAM_METER_SQUARED,

        AMPS, VOLTS, KILOVOLTS,
        HERTZ, KILOHERTZ, MEGAHERTZ, FREQUENCY_BCD32, FREQUENCY_BCD16,

        FREQUENCY_ADF_BCD32,

        /// <summary>
        /// BOOL equals ENUM (112), so any switch case for ENUM also catches BOOL. BCO16 continues
        /// at 113.
        /// </summary>
        ENUM, BOOL = ENUM, BCO16, MASK, FLAGS,

        /* Accel  per second squared*/
        METERS_PER_SECOND_SQUARED,
        FEET_PER_SECOND_SQUARED, KILOMETERS_PER_MINUTE_SQUARED,
        KPH_PER_MINUTE, MILES_PER_MINUTE_SQUARED, MPH_PER_MINUTE,
        RADIANS_PER_SECOND_SQUARED, DEGREES_PER_SECOND_SQUARED,

        /* Density (Mass/Volume) */
        KILOGRAMS_PER_CUBIC_METER, SLUGS_PER_CUBIC_FEET,

        /* Force*Distance == Torque */
        NEWTON_METERS, FOOT_POUNDS, LBF_FEET, KGF_METERS, POUNDAL_FEET,

        /* Added after the rest, so no member above is renumbered */
        G, PERCENT32, FOOT_ABOVE_GROUND


    }

    /// <summary>
    /// Holds a mutable number together with its unit. The unit is fixed at construction; only the
    /// number can change afterwards.
    /// </summary>
    public class UnitValue
    {
        /// <summary>
        /// Chosen in the constructor and never reassigned, so a value keeps its unit for life.
        /// </summary>
        private Unit m_units;
        private double m_value;

        /// <summary>
        /// The table is sized from FOOT_ABOVE_GROUND, so that member must stay the highest value
        /// (133, giving 134 slots). A member added after it, or any Unit cast from an int outside 0
        /// to 133, throws IndexOutOfRangeException in ToString.
        /// </summary>
        private static String[] UnitNames = new String[ (int)Unit.FOOT_ABOVE_GROUND + 1];
        /// <summary>
        /// Runs once, before the first use of the class. Checked member by member, it writes every
        /// slot from 0 to 133, so ToString finds a string for every declared member. The order of
        /// the writes does not matter.
        /// </summary>
        static UnitValue()
        {
            UnitNames[(int)Unit.METERS] = "m";
            UnitNames[(int)Unit.CENTIMETERS] = "cm";
            UnitNames[(int)Unit.KILOMETERS] = "km";
            UnitNames[(int)Unit.MILLIMETERS] = "mm";
            UnitNames[(int)Unit.MILES] = "miles";
            UnitNames[(int)Unit.NMILES] = "nmiles";
            UnitNames[(int)Unit.DECIMILES] = "decinmiles";
            UnitNames[(int)Unit.FEET] = "ft";
            UnitNames[(int)Unit.INCHES] = "in";
            UnitNames[(int)Unit.YARDS] = "yd";

            UnitNames[(int)Unit.METERS_SQUARED] = "m²";
            UnitNames[(int)Unit.CENTIMETERS_SQUARED] = "cm²";
            UnitNames[(int)Unit.KILOMETERS_SQUARED] = "km²";
            UnitNames[(int)Unit.MILLIMETERS_SQUARED] = "mm²";
            UnitNames[(int)Unit.SQUARE_MILES] = "sq miles";
            UnitNames[(int)Unit.SQUARE_FEET] = "sq ft";
            UnitNames[(int)Unit.SQUARE_INCHES] = "sq in";
            UnitNames[(int)Unit.SQUARE_YARDS] = "sq yd";

            UnitNames[(int)Unit.CUBIC_METERS] = "m³";
            UnitNames[(int)Unit.LITERS] = "l";
            UnitNames[(int)Unit.GALLONS] = "gal";
            UnitNames[(int)Unit.QUARTS] = "quarts";
            UnitNames[(int)Unit.CUBIC_CENTIMETERS] = "cm³";
            UnitNames[(int)Unit.CUBIC_KILOMETERS] = "km³";
            UnitNames[(int)Unit.CUBIC_MILLIMETERS] = "mm³";
            UnitNames[(int)Unit.CUBIC_MILES] = "cubic miles";
            UnitNames[(int)Unit.CUBIC_FEET] = "cubic ft";
            UnitNames[(int)Unit.CUBIC_INCHES] = "cubic in";
            UnitNames[(int)Unit.CUBIC_YARDS] = "cubic yd";

            UnitNames[(int)Unit.KELVIN] = "°K";
            UnitNames[(int)Unit.RANKINE] = "°R";
            UnitNames[(int)Unit.FAHRENHEIT] = "°F";
            UnitNames[(int)Unit.CELSIUS] = "°C";

            UnitNames[(int)Unit.PART] = "parts";
            UnitNames[(int)Unit.HALF] = "halfs";
            UnitNames[(int)Unit.THIRD] = "thirds";
            UnitNames[(int)Unit.PERCENT] = "%";
            UnitNames[(int)Unit.PERCENT_OVER_100] = "fraction";
            UnitNames[(int)Unit.BEL] = "B";
            UnitNames[(int)Unit.DECIBEL] = "dB";
            UnitNames[(int)Unit.MORE_THAN_A_HALF] = "> half";
            UnitNames[(int)Unit.TIMES] = "times";
            UnitNames[(int)Unit.RATIO] = "";
            UnitNames[(int)Unit.NUMBER] = "";
            UnitNames[(int)Unit.SCALER] = "";
            UnitNames[(int)Unit.NONE] = "";

            // PERCENT, PERCENTAGE and PERCENT32 all print "%", so the text alone cannot tell them
            // apart.
            UnitNames[(int)Unit.PERCENTAGE] = "%";

            UnitNames[(int)Unit.PER_RADIAN] = "/rad";
            UnitNames[(int)Unit.PER_DEGREE] = "/°";

            UnitNames[(int)Unit.RADIANS] = "rads";
            UnitNames[(int)Unit.ROUNDS] = "rounds";
            UnitNames[(int)Unit.DEGREES] = "°";
            UnitNames[(int)Unit.GRADS] = "grads";
            UnitNames[(int)Unit.ANGL32] = "Angl32";

            UnitNames[(int)Unit.RADIANS_PER_SECOND] = "rad/s";
            UnitNames[(int)Unit.REVOLUTIONS_PER_MINUTE] = "rpm";
            UnitNames[(int)Unit.MINUTES_PER_ROUND] = "min/rev";
            // MINUTES_PER_ROUND and NICE_MINUTES_PER_ROUND share this text, so ToString output is
            // identical for both.
            UnitNames[(int)Unit.NICE_MINUTES_PER_ROUND] = "min/rev";
            UnitNames[(int)Unit.DEGREES_PER_SECOND] = "°/s";
            UnitNames[(int)Unit.METERS_PER_SECOND] = "m/s";
            UnitNames[(int)Unit.METERS_PER_MINUTE] = "m/min";
            UnitNames[(int)Unit.FEET_PER_SECOND] = "ft/s";
            UnitNames[(int)Unit.FEET_PER_MINUTE] = "ft/min";
            UnitNames[(int)Unit.KILOMETERS_PER_HOUR] = "kph";
            UnitNames[(int)Unit.KNOTS] = "knots";
            UnitNames[(int)Unit.MILES_PER_HOUR] = "mph";
            
            UnitNames[(int)Unit.PER_SECOND] = "/s";
            UnitNames[(int)Unit.PER_MINUTE] = "/min";
            UnitNames[(int)Unit.PER_HOUR] = "/hr";

            UnitNames[(int)Unit.PASCAL] = "Pa";
            UnitNames[(int)Unit.KILOPASCAL] = "kPa";
            UnitNames[(int)Unit.KGFSQCM] = "kgf/cm²";
            UnitNames[(int)Unit.MILLIMETERS_OF_MERCURY] = "mm of Hg";
            UnitNames[(int)Unit.CENTIMETERS_OF_MERCURY] = "cm of Hg";
            UnitNames[(int)Unit.INCHES_OF_MERCURY] = "in of Hg";
            UnitNames[(int)Unit.ATMOSPHERES] = "atm";
            UnitNames[(int)Unit.MILLIMETERS_OF_WATER] = "mm of H2O";
            // This single write covers both POUND_FORCE_PER_SQUARE_INCH and its alias PSI, since
            // they are the same index. The next line does the same for PSF.
            UnitNames[(int)Unit.PSI] = "psi";
            UnitNames[(int)Unit.PSF] = "psf";
            UnitNames[(int)Unit.BARS] = "bars";
            // Slots 80 to 82 are the gap before HECTOPASCALS. No Unit member has these values, so
            // they are reached only through an int cast to Unit.
            UnitNames[80] = "FREQUENCY_BCD32";
            UnitNames[81] = "FREQUENCY_BCD32";
            UnitNames[82] = "FREQUENCY_BCD32";
            UnitNames[(int)Unit.HECTOPASCALS] = "hPa";

            UnitNames[(int)Unit.SECONDS] = "s";
            UnitNames[(int)Unit.MINUTES] = "mins";
            UnitNames[(int)Unit.HOURS] = "hrs";
            UnitNames[(int)Unit.DAYS] = "days";
            UnitNames[(int)Unit.YEARS] = "years";

            UnitNames[(int)Unit.WATTS] = "W";
            UnitNames[(int)Unit.KILOWATTS] = "kW";
            UnitNames[(int)Unit.FT_LB_PER_SECOND] = "ft lb/s";
            UnitNames[(int)Unit.HORSEPOWER] = "hp";

            UnitNames[(int)Unit.METER_CUBED_PER_SECOND] = "m³/s";
            UnitNames[(int)Unit.GALLONS_PER_HOUR] = "gph";
            UnitNames[(int)Unit.LITERS_PER_HOUR] = "l/hr";
            UnitNames[(int)Unit.KILOGRAMS_PER_SECOND] = "kg/s";
            UnitNames[(int)Unit.POUNDS_PER_HOUR] = "lb/hr";

            UnitNames[(int)Unit.KILOGRAMS] = "kg";
            UnitNames[(int)Unit.POUNDS] = "lbs";
            UnitNames[(int)Unit.SLUGS] = "geelbs";
            UnitNames[(int)Unit.SLUG_FEET_SQUARED] = "slug ft²";
            UnitNames[(int)Unit.KILOGRAM_METER_SQUARED] = "kg m²";
            
            UnitNames[(int)Unit.AMPS] = "amps";
            UnitNames[(int)Unit.VOLTS] = "V";
            UnitNames[(int)Unit.KILOVOLTS] = "kV";

            UnitNames[(int)Unit.HERTZ] = "Hz";
            UnitNames[(int)Unit.KILOHERTZ] = "kHz";
            UnitNames[(int)Unit.MEGAHERTZ] = "MHz";
            UnitNames[(int)Unit.FREQUENCY_BCD32] = "FREQUENCY_BCD32";
            UnitNames[(int)Unit.FREQUENCY_BCD16] = "FREQUENCY_BCD16";
            UnitNames[(int)Unit.FREQUENCY_ADF_BCD32] = "FREQUENCY_ADF_BCD32";

            UnitNames[(int)Unit.ENUM] = "";
            // BOOL is the same slot as ENUM, so this rewrites index 112. ToString never reads that
            // slot, because ENUM and BOOL take their own case there.
            UnitNames[(int)Unit.BOOL] = "";
            UnitNames[(int)Unit.BCO16] = "";
            UnitNames[(int)Unit.MASK] = "";
            UnitNames[(int)Unit.FLAGS] = "";



            UnitNames[(int)Unit.METERS_PER_SECOND_SQUARED] = "m/s²";
            UnitNames[(int)Unit.FEET_PER_SECOND_SQUARED] = "ft/s²";
            UnitNames[(int)Unit.KILOMETERS_PER_MINUTE_SQUARED] = "km/min²";
            UnitNames[(int)Unit.KPH_PER_MINUTE] = "kph/min";
            UnitNames[(int)Unit.MILES_PER_MINUTE_SQUARED] = "miles/min²";
            UnitNames[(int)Unit.MPH_PER_MINUTE] = "mph/min";
            UnitNames[(int)Unit.RADIANS_PER_SECOND_SQUARED] = "rad/s²";
            UnitNames[(int)Unit.DEGREES_PER_SECOND_SQUARED] = "°/s²";

            UnitNames[(int)Unit.KILOGRAMS_PER_CUBIC_METER] = "kg/m³";
            UnitNames[(int)Unit.SLUGS_PER_CUBIC_FEET] = "slugs/cubic feet";

            UnitNames[(int)Unit.NEWTON_METERS] = "Nm";
            UnitNames[(int)Unit.FOOT_POUNDS] = "ft lb";
            UnitNames[(int)Unit.LBF_FEET] = "lbf ft";
            UnitNames[(int)Unit.KGF_METERS] = "kgf m";
            UnitNames[(int)Unit.POUNDAL_FEET] = "ft-pdl";

            UnitNames[(int)Unit.G] = "G";
            UnitNames[(int)Unit.PERCENT32] = "%";
            UnitNames[(int)Unit.FOOT_ABOVE_GROUND] = "ft AGL";

        }

        /// <summary>
        /// The number starts at 0.0; use op_Assign to set it.
        /// </summary>
        public UnitValue(Unit units) 
        {
            m_units = units;
            m_value = 0.0;
        }

        /// <summary>
        /// Copies both fields, so later op_Assign calls on either object do not affect the other. A
        /// null argument throws NullReferenceException.
        /// </summary>
        public UnitValue(UnitValue unitval) 
        {
            m_units = unitval.m_units;
            m_value = unitval.m_value;
        }

        public Unit GetUnits() { return m_units; }

        public double GetValue() { return m_value; }

        /// <summary>
        /// Size of one unit in meters (lengths) or radians (angles); ConvertTo scales within one
        /// table.
        /// </summary>
        private static readonly Dictionary<Unit, double>[] Scales =
        {
            new Dictionary<Unit, double>
            {
                { Unit.METERS, 1.0 }, { Unit.CENTIMETERS, 0.01 }, { Unit.KILOMETERS, 1000.0 },
                { Unit.MILLIMETERS, 0.001 }, { Unit.MILES, 1609.344 }, { Unit.NMILES, 1852.0 },
                { Unit.FEET, 0.3048 }, { Unit.INCHES, 0.0254 }, { Unit.YARDS, 0.9144 },
            },
            new Dictionary<Unit, double>
            {
                { Unit.RADIANS, 1.0 }, { Unit.DEGREES, Math.PI / 180.0 }, { Unit.ROUNDS, 2.0 * Math.PI },
                { Unit.GRADS, Math.PI / 200.0 },
            },
        };

        /// <summary>
        /// The same quantity in another unit, e.g. 100 ft in METERS is 30.48 m. Any unit converts
        /// to itself; a length or angle to another of its kind. Other pairs throw
        /// InvalidOperationException.
        /// </summary>
        public UnitValue ConvertTo(Unit units)
        {
            // The result already carries the target unit. Each branch below only sets its number.
            var result = new UnitValue(units);
            // Checked before the table lookup so that units in neither table, such as KELVIN or
            // PSI, still convert to themselves instead of throwing. Aliases like RPM and
            // REVOLUTIONS_PER_MINUTE also take this path, since their values are equal.
            if (units == m_units)
            {
                result.m_value = m_value;
                return result;
            }
            // Finds the one table holding both units. No unit appears in both tables, so the table
            // order does not change the result. FirstOrDefault yields null when neither table
            // holds the pair, for example FEET to DEGREES or METERS to SECONDS.
            var scale = Scales.FirstOrDefault((x) => x.ContainsKey(m_units) && x.ContainsKey(units));
            // DECIMILES and ANGL32 are in neither table, so they also reach this throw for any
            // target other than themselves.
            if (scale == null)
            {
                throw new InvalidOperationException(string.Format("Cannot convert {0} to {1}", m_units, units));
            }
            // Multiplying by the source factor gives meters or radians, and dividing by the target
            // factor gives target units. For example, 1 MILES to FEET is 1 × 1609.344 / 0.3048 =
            // 5280. Likewise 90 DEGREES to GRADS is 90 × (π/180) / (π/200) = 100, up to
            // floating-point rounding.
            result.m_value = m_value * scale[m_units] / scale[units];
            return result;
        }

        /// <summary>
        /// Overwrites only the number. The unit stays the same, so no conversion happens here.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void op_Assign(double value) { m_value = value; }

        /// <summary>
        /// Returns the bare number without its unit, the same as GetValue.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public double op_Implicit() { return m_value; }

        public override String ToString()
        {
            switch (m_units)
            {
                // Covers BOOL too, since it shares ENUM's value. Any nonzero value, NaN included
                // because NaN != 0 is true, prints "True"; only 0 and -0 print "False".
                case Unit.ENUM:
                    return (m_value != 0) ? "True" : "False";
                
                default:
                    // Prints the number, a space, then the table text, for example "30.48 m" for
                    // 30.48 METERS. The number uses the current culture's format, so the decimal
                    // separator can differ between machines. A Unit cast from an int outside 0 to
                    // 133 throws here.
                    return String.Format("{0} {1}", m_value, UnitNames[(int)m_units]);
            }

        }
    }
}
