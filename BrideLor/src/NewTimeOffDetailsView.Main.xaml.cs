using System;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class NewTimeOffDetailsView
    {
        /// <summary>
        /// Shows one of the employee's time-off requests; after it is deleted or cancelled the page
        /// closes.
        /// </summary>
        public NewTimeOffDetailsView(NewTimeOffDetailsParams detailsParams)
        {
            InitializeComponent();
            var vm = new NewTimeOffDetailsViewModel(detailsParams);
            vm.DataUpdated += (sender, e) => Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // The list (and, after a withdrawal, the balances) reload when it shows again.
                    Util.Instance.RefreshNewTimeOffView = true;
                    await Navigation.PopAsync(false);
                }
                catch (Exception ex)
                {
                    Logger.ReportException(ex);
                }
            });
            BindingContext = vm;
        }
    }
}
