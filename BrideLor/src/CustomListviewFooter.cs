/*
 * A ListView that turns row taps and footer activity into commands. Tapping a row runs Command
 * with the tapped item. The footer cell built in the constructor is handed a callback that runs
 * FooterCommand with no argument. Either command may be left unset, and then that action does
 * nothing.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace BrideLor
{
    public class CustomListviewFooter: ListView
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(CustomListviewFooter), default(ICommand), BindingMode.OneWay, null );
        public static readonly BindableProperty FooterCommandProperty = BindableProperty.Create(nameof(FooterCommand), typeof(ICommand), typeof(CustomListviewFooter), default(ICommand), BindingMode.OneWay, null );

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public ICommand FooterCommand
        {
            get { return (ICommand) GetValue(FooterCommandProperty); }
            set { SetValue(FooterCommandProperty, value);}
        }

        public CustomListviewFooter()
        {
            ItemTapped += (sender, e) =>
            {
                if (Command != null)
                {
                    Command.Execute(e.Item);
                }
            };

            // The callback reads FooterCommand when it runs, not here, so a command bound after
            // construction still takes effect.
            CustomListFooterCell footer = new CustomListFooterCell(() =>
            {
                if (FooterCommand != null)
                {
                    FooterCommand.Execute(null);
                }
            });
            Footer = footer;
        }
    }
}
