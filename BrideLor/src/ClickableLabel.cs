/*
 * Makes a label tappable: each tap runs the bound Command with the string CommandParameter, but
 * only when AcquireTapLock succeeds for this instance with a platform-specific duration. Styling
 * and status properties come from CustomLabel.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace BrideLor
{
	public class ClickableLabel : CustomLabel, ITapLock
	{
		public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(ClickableLabel), null);
		public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create("CommandParameter", typeof(string), typeof(ClickableLabel), null);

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

		public TapLockVars TapLockVars { get; set; }
		/// <summary>
		/// Set in the constructor to 4 on iOS and 1 on Android; the switch has no default, so other
		/// platforms keep 0.
		/// </summary>
		private int _duration;

		public ClickableLabel()
		{
			switch (Device.RuntimePlatform)
			{
				case Device.iOS:
					_duration = 4;
					break;
				case Device.Android:
					_duration = 1;
					break;
			}
			var tap = new TapGestureRecognizer();
			tap.Tapped += (sender, e) =>
			{
				// The lock is requested before Command is checked for null, so a tap with no
				// command still calls AcquireTapLock.
				if (this.AcquireTapLock(_duration) && Command != null)
				{
					Command.Execute(CommandParameter);
				}
			};
			GestureRecognizers.Add(tap);
		}
	}
}
