/*
 * A StackLayout that only declares bindable settings for a gradient fill: start and end colours, a
 * direction, a corner radius and two flags. Nothing in this class draws with them. Both colours
 * default to white, so a layout left unset gives a flat white gradient.
 */
using Xamarin.Forms;

namespace BrideLor
{
    public class CustomStackLayout: StackLayout
    {
        public CustomStackLayout() { }

        public Color StartColor
        {
            get { return (Color)GetValue(StartColorProperty); }
            set { SetValue(StartColorProperty, value); }
        }

        public Color EndColor
        {
            get { return (Color)GetValue(EndColorProperty);}
            set { SetValue(EndColorProperty, value); }
        }

        public GradientDirection Direction
        {
            get { return (GradientDirection)GetValue(DirectionProperty); }
            set { SetValue(DirectionProperty, value); }
        }

        public bool Bindable
        {
            get { return (bool)GetValue(BindableProperty); }
            set { SetValue(BindableProperty, value); }
        }

        public float CornerRadius
        {
            get { return (float)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public bool PageGradient
        {
            get { return (bool)GetValue(PageGradientProperty);}
            set { SetValue(PageGradientProperty, value); }
        }

        public static readonly BindableProperty StartColorProperty = BindableProperty.Create(nameof(StartColor), typeof(Color), typeof(CustomStackLayout), Color.White, BindingMode.OneWay, null);
        public static readonly BindableProperty EndColorProperty = BindableProperty.Create(nameof(EndColor), typeof(Color), typeof(CustomStackLayout), Color.White, BindingMode.OneWay, null);
        public static readonly BindableProperty DirectionProperty = BindableProperty.Create(nameof(Direction), typeof(GradientDirection), typeof(CustomStackLayout), GradientDirection.LeftRight, BindingMode.OneWay, null);
        /// <summary>
        /// This field has the same name as its type. C#'s rule for a member named like its type
        /// still lets BindableProperty.Create resolve to the static method. Its default binding
        /// mode is two-way, unlike the other settings here.
        /// </summary>
        public static readonly BindableProperty BindableProperty =BindableProperty.Create(nameof(Bindable), typeof(bool), typeof(CustomStackLayout), false, BindingMode.TwoWay, null, propertyChanging: (bindable, oldValue, newValue) =>
        {
            (bindable as CustomStackLayout).Bindable = (bool)newValue;
        });
        /// <summary>
        /// The default is written 0.0f because Xamarin.Forms rejects a default value whose type
        /// differs from the float return type.
        /// </summary>
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(float), typeof(CustomStackLayout), 0.0f, BindingMode.OneWay, null);
        public static readonly BindableProperty PageGradientProperty = BindableProperty.Create(nameof(PageGradient), typeof(bool), typeof(CustomStackLayout), false, BindingMode.OneWay, null);
    }
}
