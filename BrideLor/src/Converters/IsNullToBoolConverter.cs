/*
 * A one-way converter with a shared Instance. ConvertBack throws NotSupportedException.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// True when the bound value is null.
    /// </summary>
    public class IsNullToBoolConverter : IValueConverter
    {
        public static readonly IsNullToBoolConverter Instance = new IsNullToBoolConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only null gives true. An empty string or an empty list is not null and gives false,
            // unlike with IsEmptyConverter.
            return value == null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
