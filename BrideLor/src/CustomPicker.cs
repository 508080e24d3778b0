/*
 * A Picker that fills Items from a bindable string list and measures itself again when the
 * selection changes.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace BrideLor
{
    public class CustomPicker: Picker
    {
        /// <summary>
        /// Bindings set the value through SetValue and skip the property setter, so this callback
        /// goes back through the setter to run RefreshPicker.
        /// </summary>
        public static readonly BindableProperty ItemSourceProperty = BindableProperty.Create(nameof(ItemSource), typeof(List<string>), typeof(CustomPicker), default(List<string>), BindingMode.OneWay, null, (bindable, oldValue, newValue) =>
        {
            (bindable as CustomPicker).ItemSource = (List<string>)newValue;
        });

        public List<string> ItemSource
        {
            get { return (List<string>)GetValue(ItemSourceProperty); }
            set { SetValue(ItemSourceProperty, value); RefreshPicker(); }
        }

        void RefreshPicker()
        {
            // A null source leaves the existing Items as they are. Otherwise they are cleared and
            // refilled in list order.
            if (ItemSource != null)
            {
                Items.Clear();
                foreach (string str in ItemSource)
                {
                    Items.Add(str);
                }

            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == SelectedIndexProperty.PropertyName)
            {
                InvalidateMeasure();
            }
        }
    } 
}
