/*
 * Turns a bound value into a bool for visibility bindings, and works in one direction only.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// True (visible) when the bound text is not null, empty or blank.
    /// </summary>
    public class StringToVisibilityConverter : IValueConverter
    {
        public static readonly StringToVisibilityConverter Instance = new StringToVisibilityConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a string becomes null through the `as` cast, so the number 5 and
            // the text "  " both give false.
            return !string.IsNullOrWhiteSpace(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any TwoWay binding that writes back through this converter will throw.
            throw new NotSupportedException();
        }
    }
}
