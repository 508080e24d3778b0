/*
 * A Frame with a bindable per-corner CornerRadius that hides the base float radius.
 */
using Xamarin.Forms;

namespace BrideLor
{
    public class CustomFrame : Frame
    {
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(
            propertyName: "CustomFrame",
            returnType: typeof(CornerRadius),
            declaringType: typeof(CustomDatePicker)
            );

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public CustomFrame()
        {
            // Sets the inherited uniform radius to zero.
            base.CornerRadius = 0;
        }
    }
}
