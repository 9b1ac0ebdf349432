/*
 * Maps an enum value to a per-option boolean: true when the bound value equals the parameter, and
 * back to the parameter only when set true.
 */
using System;
using System.Windows.Data;

namespace AlneRa
{
    [ValueConversion(typeof(Enum), typeof(Boolean))]
    public class EnumToBooleanConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            return value.Equals(parameter);
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // A false value returns Binding.DoNothing, so a control turning off leaves the source
            // unchanged.
            return value.Equals(true) ? parameter : Binding.DoNothing;
        }
    }
}
