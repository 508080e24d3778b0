/*
 * One shared Instance serves every binding. The converter is one-way, and converting back throws
 * NotSupportedException.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// True when the bound list (or text) is null or empty.
    /// </summary>
    public class IsEmptyConverter : IValueConverter
    {
        public static readonly IsEmptyConverter Instance = new IsEmptyConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Strings are checked by length before the IEnumerable test, because a string is also
            // a sequence of chars. Any other non-null value that is not a sequence, such as a
            // number, gives false.
            return value == null || (value is string text ? text.Length == 0 : value is IEnumerable items && !items.Cast<object>().Any());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
