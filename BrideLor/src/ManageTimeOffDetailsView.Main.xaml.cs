using System;
using BrideLor.Models.ManageTimeOff;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class ManageTimeOffDetailsView
    {
        private readonly ManageTimeOffDetailsViewModel _vm;

        /// <summary>
        /// Shows one time-off request for the manager to approve or deny; after a status update
        /// the page closes.
        /// </summary>
        public ManageTimeOffDetailsView(ManageTimeOffRequest selectedManageTimeoffRequest)
        {
            InitializeComponent();
            slTimeOffDays.ItemTemplate = new DataTemplate(CreateDayItemView);
            _vm = new ManageTimeOffDetailsViewModel(selectedManageTimeoffRequest);
            _vm.DataUpdated += (sender, e) => Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // The requests list reloads, folding its groups after the new status.
                    MessagingCenter.Send("ManageTimeOffDetailsView", "ExecutePullToRefresh", (string)sender);
                    await Navigation.PopAsync(false);
                }
                catch (Exception ex)
                {
                    Logger.ReportException(ex);
                }
            });
            BindingContext = _vm;
            _vm.LoadData();
        }

        /// <summary>
        /// The overlap line opens the list of days on which colleagues are off.
        /// </summary>
        async void ShowOverlappingTimeOff(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new OverlappingTimeOffView(_vm.ManageTimeOffRequestDetails, _vm.OverlapText));
        }
    }
}
