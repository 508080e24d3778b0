/*
 * Replaces the native field of every Forms TimePicker with a read-only EditText that shows the
 * time as HH:mm. Tapping it opens a TimePickerDialogIntervals dialog. The chosen time flows back
 * through UpdateDuration into both the element's Time and the displayed text.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using TimePickerRenderer = Xamarin.Forms.Platform.Android.TimePickerRenderer;
using TimePickerDialog = Android.App.TimePickerDialog;

#pragma warning disable CS0618 // Type or member is obsolete
[assembly: ExportRenderer(typeof(TimePicker), typeof(BrideLor.Droid.CustomTimePickerRenderer))]
#pragma warning restore CS0618 // Type or member is obsolete

namespace BrideLor.Droid
{
    public class CustomTimePickerRenderer : TimePickerRenderer
    {

		public CustomTimePickerRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<TimePicker> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement == null)
                return;

            // The dialog is built once per attached element, seeded with the element's Time at
            // this moment and with UpdateDuration as its callback.
            TimePickerDialogIntervals timePickerDlg = new TimePickerDialogIntervals(Context, 1, UpdateDuration, Element.Time.Hours, Element.Time.Minutes, true);
            Android.Widget.EditText textView = new Android.Widget.EditText(Context);

            if (textView != null)
            {
                // Focus is disabled so a tap does not open the keyboard; the Click handler below
                // opens the dialog instead.
                textView.Focusable = false;
                textView.FocusableInTouchMode = false;
                textView.Clickable = false;

                textView.Click += (sender, ea) =>
                {
                    timePickerDlg.Show();
                };

                // "00" pads each part to two digits, so 9 h 5 min shows as "09:05".
                textView.Text = Element.Time.Hours.ToString("00") + ":" + Element.Time.Minutes.ToString("00");

                SetNativeControl(textView);
            }
        }

        private void UpdateDuration(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            if (Control != null)
            {
                // Seconds are always set to zero. The text is rebuilt from Element.Time in the
                // same two-digit format as the initial text.
                Element.Time = new TimeSpan(e.HourOfDay, e.Minute, 0);
                Control.Text = Element.Time.Hours.ToString("00") + ":" + Element.Time.Minutes.ToString("00");
            }
        }
	}
}
