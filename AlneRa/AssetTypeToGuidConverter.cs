/*
 * WPF value converter between asset GUIDs and Asset.Type values: Convert turns a Guid into its
 * asset type, and ConvertBack turns a type back into its Guid, with null or any other input giving
 * Unknown or Guid.Empty.
 */
using System;
using System.Windows.Data;


namespace AlneRa
{
    public class AssetTypeToGuidConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return Asset.Type.Unknown;
            }
            else if (value is Guid)
            {
                return ((Guid)value).ToAssetType();
            }
            else return Asset.Type.Unknown;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return Guid.Empty;
            }
            else if (value is Asset.Type || value is int)
            {
                // A boxed int is accepted too and cast to Asset.Type before being converted to a
                // Guid.
                return ((Asset.Type)value).ToGuid();
            }
            else return Guid.Empty;
        }
    }
}
