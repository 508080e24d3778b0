/*
 * Turns a StackLayout into a tap target that executes the bound Command with a null parameter,
 * dropping taps that come less than one second after the last executed one.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace BrideLor
{
	public class ClickableStackLayout : StackLayout
	{
		public static readonly BindableProperty CommandProperty =
			BindableProperty.Create("Command", typeof(ICommand), typeof(ClickableStackLayout));

		public ICommand Command
		{
			get { return (ICommand)GetValue(CommandProperty); }
			set { SetValue(CommandProperty, value); }
		}

		private DateTime lastclicked;

		public ClickableStackLayout()
		{
			var tap = new TapGestureRecognizer();
			tap.Tapped += (sender, e) =>
			{
				if (Command != null)
				{
					// lastclicked starts at DateTime.MinValue, so the first tap always runs. It is
					// updated only when the command executes, so with runs at 0s, a dropped tap at
					// 0.8s and a run at 1.2s, the dropped tap does not extend the window.
					if (lastclicked < DateTime.Now.AddSeconds(-1))
					{
						Command.Execute(null);
						lastclicked = DateTime.Now;
					}
				}
			};
			GestureRecognizers.Add(tap);
		}
	}
}
