/*
 * Turns a validation error collection into a bool that can drive an error view's visibility.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// True when the bound validation error list holds at least one error.
    /// </summary>
    public class ErrorToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Convert keeps no state, so this one shared instance can serve every binding.
        /// </summary>
        public static readonly ErrorToVisibilityConverter Instance = new ErrorToVisibilityConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or a non-enumerable value gives false. Any stops at the first element. A string
            // is enumerable, so any non-empty text gives true.
            return value is IEnumerable errors && errors.Cast<object>().Any();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
