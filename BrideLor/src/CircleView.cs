using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// A BoxView the Android renderer clips to a rounded rectangle of CornerRadius (in dip).
    /// </summary>
    public class CircleView : BoxView
    {
        public static new readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(CircleView), 0d);

        public new double CornerRadius
        {
            get => (double)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
    }
}
