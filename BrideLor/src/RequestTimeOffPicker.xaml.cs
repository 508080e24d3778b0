/*
 * Shows one time-off entry with a date label, an all-day label and an hours/minutes picker.
 * Whenever the picker changes, it adds up the picker times of all sibling entries and writes the
 * total to a label further up the visual tree.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RequestTimeOffPicker : ContentView
	{
		/// <summary>
		/// When true, the total is only recomputed if the containing StackLayout holds exactly one
		/// entry.
		/// </summary>
		public bool IsTOD = false;

		public RequestTimeOffPicker()
		{
			InitializeComponent();

			LoadUIControls();
		}

		void LoadUIControls()
		{
			// Fires on any picker property change, not only Time.
			hoursMinsPicker.PropertyChanged += UpdateTime;
			lblAllDay.Text = ResourceHandler.GetControlValue("lblAllDay");
			lblAllDay.Style = DeviceStyles.GetStyle_TimeOffDetailsDataLabel();
			lblDate.Style = DeviceStyles.GetStyle_TimeOffDetailsLabel();
		}
        public void UpdateTime(object sender, EventArgs args)
        {
            // Assumes the picker sits three levels below the StackLayout that holds every entry; a
            // different nesting makes this cast fail.
            StackLayout StackLayout = (StackLayout)((CustomTimePicker)sender).Parent.Parent.Parent;
            // Accumulates hours, via TotalHours, despite its name.
            double totalMins = 0.0;
            if (StackLayout != null)
            {
                if (!IsTOD || (IsTOD && StackLayout.Children.Count == 1))
                {
                    foreach (var view in StackLayout.Children)
                    {
                        var picker = view.FindByName<CustomTimePicker>("hoursMinsPicker");
                        totalMins += picker.Time.TotalHours;
                        var totalTime = TimeSpan.FromHours(totalMins);
                        // Rewritten on each pass, so the final pass shows the full sum. For
                        // example, 1.5 h + 0.75 h = 2.25 h displays "2 hrs :15 mins", and a floor
                        // of exactly 1 uses "hr".
                        StackLayout.Parent.Parent.FindByName<Label>("lblTotalHoursData").Text = $"{Math.Floor(totalTime.TotalHours)} {(Math.Floor(totalTime.TotalHours).Equals(1) ? "hr" : "hrs")} :{totalTime.Minutes.ToString("00")} mins";
                    }
            }
        }
    }
}
}
