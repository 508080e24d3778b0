/*
 * An AbsoluteLayout that acts as a tap target: a tap the layout receives runs Command with the
 * UrlSource string as its argument.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace BrideLor
{
    public class ForgotCredentialContainer: AbsoluteLayout
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ForgotCredentialContainer), default(ICommand), BindingMode.OneWay, null);
        public static readonly BindableProperty UrlSourceProperty = BindableProperty.Create(nameof(UrlSource), typeof(string), typeof(ForgotCredentialContainer), default(string), BindingMode.OneWay, null);

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public string UrlSource
        {
            get { return (string)GetValue(UrlSourceProperty); }
            set { SetValue(UrlSourceProperty, value); }
        }

        public ForgotCredentialContainer()
        {
            // The handler reads Command and UrlSource at tap time, so both may be bound after
            // construction. With UrlSource unset the command receives null, and with no Command
            // the tap is ignored.
            var touch = new TapGestureRecognizer();
            touch.Tapped += (sender, e) =>
            {
                if (Command != null)
                    Command.Execute(UrlSource);
            };
            GestureRecognizers.Add(touch);
        }

    }
}
