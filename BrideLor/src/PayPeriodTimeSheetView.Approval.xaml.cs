/*
 * Updates the time sheet approval section from the view model's approval summary, taking current
 * or previous pay period data by _currentPayPeriod. It fills the approval list and sizes it by row
 * count, shows either the info block or the divider, and styles and wires the approval button.
 */
using System;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class PayPeriodTimeSheetView
    {
        /// <summary>
        /// Shows the approvals of the period in lvTimeSheetApproval and enables the approval
        /// button when the period still needs approval, as PayPeriodTimeCardView does for time cards.
        /// </summary>
        public void HandleGetTimeSheetApproval(object sender, EventArgs args = null)
        {
            // Queued on the UI thread because it changes views; the summary is read when the
            // action runs, not when the handler is called.
            Device.BeginInvokeOnMainThread(() =>
            {
                var summary = _payPeriodTimeSheetViewModel.TimeSheetApprovalSummaryData;
                if (summary == null)
                {
                    // With no summary yet, the section is left as it was.
                    return;
                }

                var approvals = _currentPayPeriod ? summary.CurrenTimeCardApprovals : summary.PreviousTimeCardApprovals;
                slApproveTimeSheetInfo.IsVisible = _currentPayPeriod;
                divTimeSheetApproval.IsVisible = !_currentPayPeriod;

                lvTimeSheetApproval.ItemsSource = approvals;
                // A null list counts as zero rows and gives a height of zero; three approvals
                // request three times the platform's row height. On platforms other than iOS and
                // Android the height is left unchanged.
                var count = approvals?.Count ?? 0;
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        lvTimeSheetApproval.HeightRequest = TimeCardApprovalDetailsRowHeight_iOS * count;
                        break;
                    case Device.Android:
                        lvTimeSheetApproval.HeightRequest = TimeCardApprovalDetailsRowHeight_Android * count;
                        break;
                }

                isApprovalButtonEnabled = _currentPayPeriod ? summary.CurrentTimeCardNeedsApproval : summary.PreviousTimeCardNeedsApproval;
                btnTimeSheetApproval.Style = isApprovalButtonEnabled ? DeviceStyles.GetStyle_CustomButtonBlue(AppConstants.Font14, 50) : DeviceStyles.GetStyle_DisabledButton(AppConstants.Font14, 50);
                // With no approval needed, the confirm button gets no command, so tapping it posts
                // nothing.
                btnConfirmApproval.Command = isApprovalButtonEnabled ? _payPeriodTimeSheetViewModel.PostTimeSheetApprovalCommand : null;
            });
        }
    }
}
