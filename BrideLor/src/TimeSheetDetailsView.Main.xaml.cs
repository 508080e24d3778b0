/*
 * Sets up the time sheet details page with translated texts, a view model given the detail and the
 * starting date, and two ways into the add/edit allocation page. Both the view model's
 * AllocationSelected event and the add-allocation tap go through OpenAllocation, which sets
 * _allocationOpened when it leaves the page. OnAppearing uses that flag, or
 * Util.Instance.TimeSheetUpdated, to reload allocations for currentDate on return.
 */
using System;
using BrideLor.Helpers;
using BrideLor.ViewModels.TimeSheet;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class TimeSheetDetailsView
    {
        private TimeSheetDetailsViewModel _vm;
        private bool _allocationOpened;

        public TapLockVars TapLockVars { get; set; }

        /// <summary>
        /// Opens the time sheet of the pay period of timeSheetDailyDetail on the given day. Tapping
        /// an allocation opens it for editing; "add allocation" opens an empty one. An empty detail
        /// ("log today's hours") is loaded for today first.
        /// </summary>
        public TimeSheetDetailsView(TimeSheetDailyDetail timeSheetDailyDetail, DateTime date)
        {
            InitializeComponent();
            lblPunchedHours.Text = ResourceHandler.GetPropertyValue("lblPunchedHours");
            lblAllocations.Text = ResourceHandler.GetPropertyValue("lblAllocations");
            lblHours.Text = ResourceHandler.GetPropertyValue("lblHours");
            lblAddAllocation.Text = string.Format("+ {0}", ResourceHandler.GetPropertyValue("lblAddAllocation"));
            lblTotalHours.Text = ResourceHandler.GetPropertyValue("lblTotalHours");
            lblToday.Text = ResourceHandler.GetPropertyValue("lblToday");
            lblPayPeriodTotal.Text = ResourceHandler.GetPropertyValue("lblPayPeriodTotal");
            btnSaveHours.Text = ResourceHandler.GetPropertyValue("lblSaveHours");

            // selectedDate and currentDate start equal, and OnAppearing later resets selectedDate
            // to currentDate before it reloads.
            _vm = new TimeSheetDetailsViewModel
            {
                TimeSheetDailyDetail = timeSheetDailyDetail,
                selectedDate = date,
                currentDate = date,
                showToday = false
            };
            // A selected allocation opens in edit mode, using the view model's selected group and
            // its hours.
            _vm.AllocationSelected += (sender, e) => OpenAllocation(false);
            BindingContext = _vm;

            var addAllocationTap = new TapGestureRecognizer();
            addAllocationTap.Tapped += (sender, e) => OpenAllocation(true);
            slAddAllocation.GestureRecognizers.Add(addAllocationTap);

            // Only a pair that is entirely zero triggers this. A detail with ClientId 0 but a
            // nonzero EmployeeUid goes straight to loading allocations.
            if (timeSheetDailyDetail.ClientId == 0 && timeSheetDailyDetail.EmployeeUid == 0)
            {
                _vm.LoadTimeSheetData();
            }
            _vm.LoadAllocationsData();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Releases the tap lock taken in OpenAllocation, so after returning from the modal
            // page the next tap can open it again.
            this.ReleaseTapLock();

            // An allocation saved on the add/edit page is shown when coming back.
            if (Util.Instance.TimeSheetUpdated || _allocationOpened)
            {
                // The flag is cleared first, so a later appearing with no navigation in between,
                // and TimeSheetUpdated false, skips the reload.
                _allocationOpened = false;
                _vm.IsUpdate = true;
                _vm.selectedDate = _vm.currentDate;
                _vm.LoadAllocationsData();
            }
        }

        private void RefreshButton_Clicked(object sender, EventArgs e)
        {
            // When offline it only shows the network error and does not start a load.
            if (!BrideLorMainApp.IsNetworkReachable)
            {
                BrideLorMainApp.DisplayNetworkError();
                return;
            }

            _vm.LoadAllocationsData();
        }

        private async void OpenAllocation(bool isAddAllocation)
        {
            // Stops if the session is not valid or another tap already holds the lock.
            // HasValidSession runs first, so with an invalid session no lock is taken.
            if (!Util.Instance.HasValidSession() || !this.AcquireTapLock())
            {
                return;
            }

            // Set before the push, so OnAppearing reloads on return even if the modal page left
            // TimeSheetUpdated false.
            _allocationOpened = true;
            // Adding passes a null group and zero hours, while editing passes the view model's
            // selectedGroupId, selectedGroupIdHours and selectedGroupIdOtherHours. Both modes pass
            // the current detail and the daily allocations.
            await Navigation.PushModalAsync(new TimeSheetAddAllocationsView(isAddAllocation,
                isAddAllocation ? null : _vm.selectedGroupId,
                isAddAllocation ? 0 : _vm.selectedGroupIdHours,
                isAddAllocation ? 0 : _vm.selectedGroupIdOtherHours,
                _vm.TimeSheetDailyDetail, _vm.TimeSheetDailyAllocations));
        }
    }
}
