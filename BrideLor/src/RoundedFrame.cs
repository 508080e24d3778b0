/*
 * A Frame that runs Command with its string CommandParameter when tapped. It also holds a punch
 * status string and a shadow flag, which this class does not read itself.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace BrideLor
{
    public class RoundedFrame: Frame
    {
        /// <summary>
        /// PunchStatus defaults to an empty string and binds two-way by default, so values set on
        /// the frame flow back to the bound source.
        /// </summary>
        public static readonly BindableProperty PunchStatusProperty = BindableProperty.Create(nameof(PunchStatus), typeof(string), typeof(RoundedFrame), string.Empty, BindingMode.TwoWay, null, propertyChanging: (bindable, oldValue, newValue) =>
        {
            (bindable as RoundedFrame).PunchStatus = (string)newValue;
        });

        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(RoundedFrame), default(ICommand), BindingMode.OneWay, null);
        /// <summary>
        /// The parameter is typed string, so the command receives a string or null, never another
        /// kind of object.
        /// </summary>
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(string), typeof(RoundedFrame), default(string), BindingMode.OneWay, null);

        public static readonly BindableProperty EnableShadowProperty = BindableProperty.Create(nameof(EnableShadow), typeof(bool), typeof(RoundedFrame), false, BindingMode.OneWay, null);

        public string PunchStatus
        {
            get { return (string)GetValue(PunchStatusProperty); }
            set { SetValue(PunchStatusProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public string CommandParameter
        {
            get { return (string)GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public bool EnableShadow
        {
            get { return (bool)GetValue(EnableShadowProperty);}
            set { SetValue(EnableShadowProperty, value); }
        }

        public RoundedFrame()
        {
            var touch = new TapGestureRecognizer();
            // Command and CommandParameter are read when the tap happens, so later bindings apply.
            // An unset Command makes the tap do nothing.
            touch.Tapped += (sender, e) =>
            {
                if (Command != null)
                    Command.Execute(CommandParameter);
            };
            GestureRecognizers.Add(touch);

        }
    }
}
