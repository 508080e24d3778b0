/*
 * Displays one day of time off as a date label, formatted for the app's language, and an
 * hours:minutes label that is hidden for TOD requests. The constructor stores its arguments and
 * then fills both labels.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TimeOffDateAndTime : ContentView
	{
		private DateTime _date;
		private int _hours;
		private int _mins;
		private bool _isTOD;

		public TimeOffDateAndTime(DateTime date, decimal hours, int mins, bool isTOD)
		{
			InitializeComponent();

			_date = date;
			// Decimal.ToInt32 drops the fractional part, so 7.5 hours becomes 7.
			_hours = Decimal.ToInt32(hours);
			_mins = mins;
			_isTOD = isTOD;

			LoadUIControls();
		}

		private void LoadUIControls()
		{
			lblDate.Text = _date.ToString("dddd, MMM dd, yyyy", new CultureInfo(BrideLorMainApp.Language));
			lblDate.Style = DeviceStyles.GetStyle_TimeOffDetailsDataLabel();

			// Minutes are padded to two digits, so 7 hours and 5 minutes shows "7:05".
			lblHrs.Text = $"{_hours}:{_mins:00}";
			lblHrs.Style = DeviceStyles.GetStyle_TimeOffDetailsLabel();
			lblHrs.IsVisible = !_isTOD;
		}
	}
}
