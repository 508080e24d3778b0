/*
 * Gives true when a bound value holds at least one item or is a number of at least one. The shared
 * Instance serves every binding, and ConvertBack throws.
 */
using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace BrideLor
{
    public class IsAtLeastOneConverter : IValueConverter
    {
        public static readonly IsAtLeastOneConverter Instance = new IsAtLeastOneConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return false;
            if (value is string text)
                return text.Length > 0;
            if (value is ICollection collection)
                return collection.Count > 0;
            // A lazy sequence is only started, not counted: one MoveNext tells whether a first
            // item exists.
            if (value is IEnumerable items)
                return items.GetEnumerator().MoveNext();
            // IConvertible values such as numbers are read as double with the invariant culture,
            // so 0.5 gives false and 1 gives true. Strings never reach this test because the
            // earlier check returns first.
            if (value is IConvertible)
                return System.Convert.ToDouble(value, CultureInfo.InvariantCulture) >= 1;
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
