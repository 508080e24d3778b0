// The head's time picker dialog whose minutes step by a fixed interval (CustomTimePickerRenderer uses 1).
using System;
using Android.App;
using Android.Content;

namespace BrideLor.Droid
{
	public class TimePickerDialogIntervals : TimePickerDialog
	{
		public TimePickerDialogIntervals(Context context, int interval, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView)
			: base(context, callBack, hourOfDay, minute, is24HourView)
		{
			Interval = Math.Max(1, interval);
			UpdateTime(hourOfDay, minute);
		}

		public int Interval { get; }

		/// <summary>
		/// Minutes are rounded down to the interval, e.g. 38 with an interval of 15 gives 30.
		/// </summary>
		public override void UpdateTime(int hourOfDay, int minuteOfHour)
		{
			base.UpdateTime(hourOfDay, minuteOfHour / Interval * Interval);
		}
	}
}
