/*
 * A binding converter that inverts a boolean in both directions.
 */
using garteNex.Models;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace garteNex.Converters
{
    public class NegateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // Any value that is not a boxed bool, including null, throws at this cast.
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }
    }
}
