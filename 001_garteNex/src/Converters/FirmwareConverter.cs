/*
 * A binding converter that returns true when the value reads as a number of at least 7.28 in
 * invariant culture. Example: "7.3" gives true and "7.2" gives false. ConvertBack always returns
 * 7.48.
 */
using garteNex.Models;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace garteNex.Converters
{
    public class FirmwareConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // A null value converts to 0 and so gives false. A non-numeric string throws
            // FormatException.
            bool visible = System.Convert.ToDouble(value, CultureInfo.InvariantCulture) >= 7.28 ? true : false;
            return visible;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            return 7.48;
        }
    }
}
