/*
 * Maps a bound row number to a background colour for alternating row shading, and converts one way
 * only.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BrideLor
{
    // Shades list rows by their Index: even rows white, odd rows light gray.
    public class BackgroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or non-IConvertible values count as row 0 and get white. For example, 3 gives 3
            // % 2 = 1, so gray.
            var index = value is IConvertible ? System.Convert.ToInt32(value, CultureInfo.InvariantCulture) : 0;
            return index % 2 == 0 ? AppConstants.ColorWhite : AppConstants.ColorGray6;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
