/*
 * Checks UnitValue conversion: scaling within one kind, an unchanged same-unit conversion, and a
 * rejected cross-kind conversion.
 */
using System;
using Xunit;

namespace AlneRa.Tests
{
    public class UnitsTests
    {
        static UnitValue Of(double value, Unit units)
        {
            var unitValue = new UnitValue(units);
            // The value is set through op_Assign after construction.
            unitValue.op_Assign(value);
            return unitValue;
        }

        [Fact]
        public void ConvertToScalesWithinOneKind()
        {
            // 100 feet times 0.3048 gives 30.48 meters, compared to 9 decimal places.
            Assert.Equal(30.48, Of(100.0, Unit.FEET).ConvertTo(Unit.METERS).GetValue(), 9);
            var same = Of(1.5, Unit.RADIANS).ConvertTo(Unit.RADIANS);
            Assert.Equal(Unit.RADIANS, same.GetUnits());
            Assert.Equal(1.5, same.GetValue());
            // Feet to radians crosses kinds and must throw.
            Assert.Throws<InvalidOperationException>(() => Of(1.0, Unit.FEET).ConvertTo(Unit.RADIANS));
        }
    }
}
