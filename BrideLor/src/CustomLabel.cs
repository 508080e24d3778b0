/*
 * Extends Label with five two-way bindable properties holding punch, time-off, toggle and font
 * values. This class only stores these values and does not render them. Each change callback
 * writes newValue back through its own setter. Because the stored value already equals newValue at
 * that point, the write does not trigger another change.
 */
using Xamarin.Forms;

namespace BrideLor
{
    public class CustomLabel : Label
    {
        /// <summary>
        /// Defaults to the string "IN" until a binding or setter supplies another value.
        /// </summary>
        public static readonly BindableProperty PunchStatusProperty =
            BindableProperty.Create("PunchStatus", typeof(string), typeof(CustomLabel), "IN", BindingMode.TwoWay, null, null, (bindable, oldValue, newValue) => ((CustomLabel)bindable).PunchStatus = (string)newValue);

        public string PunchStatus
        {
            get { return (string)GetValue(PunchStatusProperty); }
            set { SetValue(PunchStatusProperty, value); }
        }

        /// <summary>
        /// Defaults to the string "ACCEPTED".
        /// </summary>
        public static readonly BindableProperty TimeOffStatusProperty =
            BindableProperty.Create("TimeOffStatus", typeof(string), typeof(CustomLabel), "ACCEPTED", BindingMode.TwoWay, null, null, (bindable, oldValue, newValue) => ((CustomLabel)bindable).TimeOffStatus = (string)newValue);

        public string TimeOffStatus
        {
            get { return (string)GetValue(TimeOffStatusProperty); }
            set { SetValue(TimeOffStatusProperty, value); }
        }

        /// <summary>
        /// Defaults to 0. The callback casts newValue straight to int, so the binding source must
        /// supply an int.
        /// </summary>
        public static readonly BindableProperty TimeOffCountProperty =
            BindableProperty.Create("TimeOffCount", typeof(int), typeof(CustomLabel), 0, BindingMode.TwoWay, null, null, (bindable, oldValue, newValue) => ((CustomLabel)bindable).TimeOffCount = (int)newValue);

        public int TimeOffCount
        {
            get { return (int)GetValue(TimeOffCountProperty); }
            set { SetValue(TimeOffCountProperty, value); }
        }

        /// <summary>
        /// Defaults to false. With TwoWay mode, changing it on the control pushes the value back to
        /// the bound source.
        /// </summary>
        public static readonly BindableProperty ToggleStatusProperty =
            BindableProperty.Create("ToggleStatus", typeof(bool), typeof(CustomLabel), false, BindingMode.TwoWay, null, null, (bindable, oldValue, newValue) => ((CustomLabel)bindable).ToggleStatus = (bool)newValue);

        public bool ToggleStatus
        {
            get { return (bool)GetValue(ToggleStatusProperty); }
            set { SetValue(ToggleStatusProperty, value); }
        }

        /// <summary>
        /// Same default, FontTypes.Book, as CustomButton's FontName.
        /// </summary>
        public static readonly BindableProperty FontNameProperty =
            BindableProperty.Create("FontName", typeof(FontTypes), typeof(CustomLabel), FontTypes.Book, BindingMode.TwoWay, null, null, (bindable, oldValue, newValue) => ((CustomLabel)bindable).FontName = (FontTypes)newValue);

        public FontTypes FontName
        {
            get { return (FontTypes)GetValue(FontNameProperty); }
            set { SetValue(FontNameProperty, value); }
        }

        public CustomLabel()
        {
        }
    }
}
