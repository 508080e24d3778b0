/*
 * An image that acts as a radio button: its Source switches between a checked and an unchecked
 * picture as Checked changes, and tapping it checks it. The bindable properties mirror
 * CustomRadioButton, and each propertyChanging callback passes the new value into its CLR setter,
 * so bound changes also swap the picture and call CheckedChanged. A tap only ever turns the button
 * on. Turning it off is left to whatever owns a set of these buttons, such as a group that clears
 * the others.
 */
using System;
using Xamarin.Forms;

namespace BrideLor
{
    public class CustomRadioButtonUsingImage : Image, ICustomRadioButton
    {
        public static readonly BindableProperty CheckedProperty =
           BindableProperty.Create("Checked", typeof(bool), typeof(CustomRadioButtonUsingImage), false, BindingMode.TwoWay, propertyChanging: (bindable, oldvalue, newvalue) => { (bindable as CustomRadioButtonUsingImage).Checked = (bool)newvalue; });


        public static readonly BindableProperty TitleProperty =
           BindableProperty.Create("Title", typeof(string), typeof(CustomRadioButtonUsingImage), string.Empty, BindingMode.TwoWay, propertyChanging: (bindable, oldvalue, newvalue) => { (bindable as CustomRadioButtonUsingImage).Title = (string)newvalue; });

        public static readonly BindableProperty TextProperty =
           BindableProperty.Create("Text", typeof(string), typeof(CustomRadioButtonUsingImage), string.Empty, BindingMode.TwoWay, propertyChanging: (bindable, oldvalue, newvalue) => { (bindable as CustomRadioButtonUsingImage).Text = (string)newvalue; });

        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create("TextColor", typeof(Color), typeof(CustomRadioButtonUsingImage), Color.White, BindingMode.TwoWay, propertyChanging: (bindable, oldvalue, newvalue) => { (bindable as CustomRadioButtonUsingImage).TextColor = (Color)newvalue; });

        public static readonly BindableProperty TintColorProperty =
            BindableProperty.Create("TintColor", typeof(Color), typeof(CustomRadioButtonUsingImage), Color.White, BindingMode.TwoWay, propertyChanging: (bindable, oldvalue, newvalue) =>
            {
                (bindable as CustomRadioButtonUsingImage).TintColor = (Color)newvalue;
            });


        public EventHandler<bool> CheckedChanged { get; set; }

        public bool Checked
        {
            get { return (bool)GetValue(CheckedProperty); }
            set
            {
                // The picture is swapped before the stored value changes and before handlers run,
                // so a CheckedChanged handler already sees the matching Source.
                if (value)
                {
                    SetValue(SourceProperty, _checkedRadioButtonImage);
                }
                else if (!value)
                {
                    SetValue(SourceProperty, _uncheckedRadioButtonImage);
                }
                SetValue(CheckedProperty, value);
                CheckedChanged?.Invoke(this, value);
            }
        }


        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        public Color TintColor
        {
            get { return (Color)GetValue(TintColorProperty); }
            set { SetValue(TintColorProperty, value); }
        }

        public int Index { get; set; }

        /// <summary>
        /// These are static, so one pair of image sources is created once and shared by every
        /// instance.
        /// </summary>
        static ImageSource _checkedRadioButtonImage = ImageSource.FromFile("radiobutton_checked");
        static ImageSource _uncheckedRadioButtonImage = ImageSource.FromFile("radiobutton_unchecked");

        public CustomRadioButtonUsingImage()
        {
            // Starts on the unchecked picture to match the Checked default of false.
            SetValue(SourceProperty, _uncheckedRadioButtonImage);

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (sender, e) => 
            {
                // Tapping a button that is already checked does nothing, so repeated taps on the
                // image call CheckedChanged no further.
                if (!Checked)
                {
                    Checked = true;
                }
            };
            GestureRecognizers.Add(tapGestureRecognizer);
        }
    }
}
