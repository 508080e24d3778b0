using System;
using System.Linq;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class CreateTimeOffRequest
    {
        /// <summary>
        /// Fills the texts, the policy picker and the first date row, and wires the header taps
        /// and the date pickers. Runs after InitializeComponent.
        /// </summary>
        private void LoadUIControls()
        {
            TitleLabel.Text = ResourceHandler.GetPropertyValue("RequestTimeOff");
            SubmitLabel.Text = ResourceHandler.GetPropertyValue("Submit");
            lblPolicy.Text = ResourceHandler.GetControlValue("lblPTOPolicy");
            lblTotalHours.Text = ResourceHandler.GetControlValue("lblPTOTotalHours");
            lblMessage.Text = ResourceHandler.GetControlValue("lblNote");
            NoteEditor.Placeholder = ResourceHandler.GetControlValue("lblNotePlaceholder");

            var cancelRecognizer = new TapGestureRecognizer();
            cancelRecognizer.Tapped += ClosePage;
            CancelTouchArea.GestureRecognizers.Add(cancelRecognizer);
            SubmitLabel.Command = new Command(() => SubmitTimeOffRequest(SubmitLabel, EventArgs.Empty));

            // The policy names are the benefit codes, which SubmitTimeOffRequest sends as they are.
            var balances = Util.Instance.TimeOffAccruals?.Balances;
            if (balances != null)
            {
                foreach (var code in balances.Select(b => b.BenefitCode))
                {
                    ptoPolicies.Items.Add(code);
                }
            }
            ptoPolicies.SelectedIndex = ptoPolicies.Items.Count > 0 ? 0 : -1;

            // With TOD the hours are typed as one total; otherwise each day row has its own picker
            // and the rows keep the total label up to date.
            entryTotalHours.IsVisible = _timeOffRequestViewModel.IsTOD;
            lblHours.IsVisible = _timeOffRequestViewModel.IsTOD;
            lblTotalHoursData.IsVisible = !_timeOffRequestViewModel.IsTOD;
            lblTotalHoursData.Text = "0 hrs";

            fromDatePicker.Date = _defaultDate.Date;
            toDatePicker.Date = _defaultDate.Date;
            AddNewDate(_defaultDate.Date);
            // The handlers set the other picker's date themselves, so they run when the user closes
            // a picker's dialog, not on every date change.
            fromDatePicker.Unfocused += FromDateChanged;
            toDatePicker.Unfocused += ToDateChanged;
        }
    }
}
