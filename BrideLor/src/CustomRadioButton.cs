/*
 * A bindable radio-button view that stores its checked state, title, text and two colours as
 * two-way bindable properties, and calls CheckedChanged whenever Checked is assigned. Each
 * property's propertyChanging callback passes the incoming value to the matching CLR setter, so a
 * value that arrives through a binding goes through the same setter that code uses. Index is a
 * plain property, not a bindable one, that a group can use to tell its buttons apart.
 */
using System;
using Xamarin.Forms;

namespace BrideLor
{
    public class CustomRadioButton : View, ICustomRadioButton
    {
        /// <summary>
        /// The default is unchecked. Because changes go through the Checked setter, a binding
        /// update also calls CheckedChanged.
        /// </summary>
        public static readonly BindableProperty CheckedProperty =
            BindableProperty.Create("Checked", typeof(bool), typeof(CustomRadioButton), false, BindingMode.TwoWay, propertyChanging: (bindable, oldvalue, newvalue) => { (bindable as CustomRadioButton).Checked = (bool)newvalue; });


        public static readonly BindableProperty TitleProperty =
           BindableProperty.Create("Title", typeof(string), typeof(CustomRadioButton), string.Empty, BindingMode.TwoWay, propertyChanging: (bindable, oldvalue, newvalue) => { (bindable as CustomRadioButton).Title = (string)newvalue; });

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create("Text", typeof(string), typeof(CustomRadioButton), string.Empty, BindingMode.TwoWay, propertyChanging: (bindable, oldvalue, newvalue) => { (bindable as CustomRadioButton).Text = (string)newvalue; });

        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create("TextColor", typeof(Color), typeof(CustomRadioButton), Color.White, BindingMode.TwoWay, propertyChanging: (bindable, oldvalue, newvalue) => { (bindable as CustomRadioButton).TextColor = (Color)newvalue; });

        public static readonly BindableProperty TintColorProperty =
            BindableProperty.Create("TintColor", typeof(Color), typeof(CustomRadioButton), Color.White, BindingMode.TwoWay, propertyChanging: (bindable, oldvalue, newvalue) =>
            {
                (bindable as CustomRadioButton).TintColor = (Color)newvalue;
            });


        /// <summary>
        /// This is a settable delegate property rather than an event. Assigning it with = replaces
        /// any earlier handler, while += adds to the existing ones.
        /// </summary>
        public EventHandler<bool> CheckedChanged { get; set; }

        public bool Checked
        {
            get { return (bool)GetValue(CheckedProperty); }
            set
            {
                SetValue(CheckedProperty, value);
                // Called on every assignment, including one that repeats the current value, and
                // only after the stored value has been updated.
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
    }
}
