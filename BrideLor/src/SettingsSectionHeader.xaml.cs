/*
 * Header view for a settings section, exposing a bindable Title string that defaults to empty and
 * binds two-way unless a binding says otherwise.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class SettingsSectionHeader : ContentView
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create("Title", typeof(string), typeof(SettingsSectionHeader), string.Empty,
                defaultBindingMode: BindingMode.TwoWay,
                validateValue: null,
                propertyChanging: (bindable, oldValue, newValue) => ((SettingsSectionHeader)bindable).Title = (string)newValue);

        /// <summary>
        /// Wraps TitleProperty, so bindings and code share one stored value.
        /// </summary>
        public string Title {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public SettingsSectionHeader()
        {
            // Builds the XAML-defined layout.
            InitializeComponent();
        }
    }
}
