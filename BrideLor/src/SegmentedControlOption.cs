/*
 * A View with a single bindable Text property for one option of a segmented control; Text defaults
 * to an empty string rather than null.
 */
using Xamarin.Forms;

namespace BrideLor
{
    public class SegmentedControlOption : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SegmentedControlOption), string.Empty);

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
    }
}
