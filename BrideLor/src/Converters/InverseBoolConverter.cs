/*
 * Negates a bound bool in both directions, so a two-way binding converts back the same way it
 * converts forward.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BrideLor
{
    public class InverseBoolConverter : IValueConverter
    {
        public static readonly InverseBoolConverter Instance = new InverseBoolConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not a bool, including null, counts as false and so converts to
            // true.
            return !(value is bool b && b);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool b && b);
        }
    }
}
