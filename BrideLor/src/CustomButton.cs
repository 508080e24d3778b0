/*
 * Adds a two-way bindable FontName of type FontTypes to Button, defaulting to FontTypes.Book.
 */
using Xamarin.Forms;

namespace BrideLor
{
    public class CustomButton : Button
    {
        /// <summary>
        /// The change callback writes newValue back through the setter. The stored value already
        /// equals it, so no second change notification follows.
        /// </summary>
        public static readonly BindableProperty FontNameProperty =
            BindableProperty.Create("FontName", typeof(FontTypes), typeof(CustomButton), FontTypes.Book, BindingMode.TwoWay, null, null, (bindable, oldValue, newValue) => ((CustomButton)bindable).FontName = (FontTypes)newValue);

        public FontTypes FontName
        {
            get { return (FontTypes)GetValue(FontNameProperty); }
            set { SetValue(FontNameProperty, value); }
        }

        public CustomButton()
        {
        }
    }
}
