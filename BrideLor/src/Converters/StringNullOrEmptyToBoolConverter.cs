/*
 * Gives true only for a non-empty string. ConvertBack throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BrideLor
{
    public class StringNullOrEmptyToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a string, such as a number, becomes null through the as cast and
            // so gives false.
            return !string.IsNullOrEmpty(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
