/*
 * A Switch that runs Command whenever its toggle state changes. It passes CommandParameter when
 * one is set, and the new on/off value otherwise. It also declares two tint colours, both
 * transparent by default, which this class stores but never applies.
 */
using System.Windows.Input;
using Xamarin.Forms;


namespace BrideLor
{
    public class CustomSwitch: Switch
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(CustomSwitch), default(ICommand), BindingMode.OneWay, null);
        public static readonly BindableProperty OnTintColorProperty = BindableProperty.Create(nameof(OnTintColor), typeof(Color), typeof(CustomSwitch), Color.Transparent, BindingMode.OneWay, null);
        public static readonly BindableProperty TintColorProperty = BindableProperty.Create(nameof(TintColor), typeof(Color), typeof(CustomSwitch), Color.Transparent, BindingMode.OneWay, null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(CustomSwitch), default(object), BindingMode.OneWay, null);

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public Color OnTintColor
        {
            get { return (Color)GetValue(OnTintColorProperty); }
            set { SetValue(OnTintColorProperty, value); }
        }
        
        public Color TintColor
        {
            get { return (Color)GetValue(TintColorProperty); }
            set { SetValue(TintColorProperty, value); }
        }

        public object CommandParameter
        {
            get { return (object)GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }


        public CustomSwitch()
        {
            // Toggled fires for any change of IsToggled, including changes made by code or a
            // binding, so the command runs on those too and not just on user taps.
            this.Toggled += (sender, e) =>
            {
                if(Command != null)
                {
				    // Example: with no CommandParameter, turning the switch on calls
				    // Execute(true). With CommandParameter set to "wifi", both on and off call
				    // Execute("wifi"), so the state is not passed.
				    if(CommandParameter == null)
                        Command.Execute(e.Value);
	                else
		                Command.Execute(CommandParameter);
	            } 
            };
        }
    }
}
