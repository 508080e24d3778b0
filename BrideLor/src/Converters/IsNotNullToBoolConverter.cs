/*
 * Gives true when a bound value is present. The converter is one-way, and ConvertBack throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BrideLor
{
    public class IsNotNullToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Text made only of whitespace counts as absent, so "  " gives false, while any
            // non-null object gives true.
            if (value is string text)
                return !string.IsNullOrWhiteSpace(text);
            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
