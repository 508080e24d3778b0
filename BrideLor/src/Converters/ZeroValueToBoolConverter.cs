using System;
using System.Globalization;
using Xamarin.Forms;

namespace BrideLor
{
    // A zero (or missing) number gives false, any other number true; Invert turns it around.
    public class ZeroValueToBoolConverter : IValueConverter
    {
        public bool Invert { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isZero = value == null || (value is IConvertible && System.Convert.ToDouble(value, CultureInfo.InvariantCulture) == 0);
            return Invert ? isZero : !isZero;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
