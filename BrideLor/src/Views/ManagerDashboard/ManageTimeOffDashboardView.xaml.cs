/*
 * Shows a manager's time-off requests grouped by status, bound to the view model passed in. A
 * refresh message stores its argument as the last updated status and runs the view model's refresh
 * command. When the view model then raises its refresh event, default groups are toggled and the
 * list is rebound. Sorting and status-header taps change the view model's grouping and rebind the
 * list. Tapping an item, after a session check and a tap lock, pushes a details page while an
 * activity indicator shows.
 */
using System;
using System.Threading.Tasks;
using BrideLor.Models.ManageTimeOff;
using BrideLor.ViewModels;
using Xamarin.Forms;

namespace BrideLor.Views.ManagerDashboard
{
    public partial class ManageTimeOffDashboardView : ContentView, ITapLock
    {
        private readonly IActivityIndicator _activityIndicator;
        private ManageTimeOffViewModel _manageTimeOffViewModel;
        private ManageTimeOffRequest _selectedManageTimeoffRequest;
        /// <summary>
        /// Status sent with the last refresh message; DefaultToggle reads it and BindListView
        /// clears it.
        /// </summary>
        private string _updatedStatus;

        public TapLockVars TapLockVars { get; set; }

        public ManageTimeOffDashboardView(ManageTimeOffViewModel manageTimeOffViewModel)
        {
            InitializeComponent();
            UseCodeTemplates();
            _activityIndicator = DependencyService.Get<IActivityIndicator>(DependencyFetchTarget.GlobalInstance);
            _manageTimeOffViewModel = manageTimeOffViewModel;
            BindingContext = _manageTimeOffViewModel;
            LoadUIControls();
        }

        void LoadUIControls()
        {
            // Restores the sort index that SortTimeOffRequests saved on the shared Util instance.
            SortOrderPicker.SelectedIndex = Util.Instance.TORSortIndex;

            // The subscriber key is a constant string, so unsubscribing first leaves only this
            // view's handler for the message.
            MessagingCenter.Unsubscribe<string, string>("RefreshManageTimeOffRequestsList", "ExecutePullToRefresh");
            MessagingCenter.Subscribe<string, string>("RefreshManageTimeOffRequestsList", "ExecutePullToRefresh", (sender, arg) =>
            {
                _updatedStatus = arg;
                if (_manageTimeOffViewModel.RefreshTimeOffCommand.CanExecute(null))
                {
                    _manageTimeOffViewModel.RefreshTimeOffCommand.Execute(null);
                }
            });

            _manageTimeOffViewModel.RefreshEventHandler += BindListView;

            DefaultToggle();
        }

        private void BindListView(object sender, EventArgs e)
        {
            DefaultToggle();
            // Cleared after DefaultToggle has used it, so a later refresh with no new status falls
            // back to the default branch.
            _updatedStatus = string.Empty;
            Util.Instance.TimeOffRequestsUpdated = true;
            Util.Instance.RefreshMyTeam = true;
        }

        void SortTimeOffRequests(object sender, EventArgs args)
        {
            if (_manageTimeOffViewModel == null || _manageTimeOffViewModel.TimeOffRequests == null || _manageTimeOffViewModel.TimeOffRequests.Count == 0)
            {
                return;
            }

            // Saved so a view created later starts with the same sort order.
            Util.Instance.TORSortIndex = ((Picker)sender).SelectedIndex;
            _manageTimeOffViewModel.SortData(((Picker)sender).SelectedIndex);
            // Setting the source to null first makes the list rebuild even when the same grouped
            // collection is assigned again.
            lvTimeoffRequests.ItemsSource = null;
            lvTimeoffRequests.ItemsSource = _manageTimeOffViewModel.GroupedTimeOffRequests;
        }

        private void ToggleRequests(object sender = null, EventArgs args = null)
        {
            // The sender is taken to be a StackLayout whose first child is a CustomLabel. With a
            // null sender the label is null, the count check fails and the method returns.
            var label = (CustomLabel)((StackLayout)sender)?.Children[0];
            var status = label?.TimeOffStatus;

            if (!(label?.TimeOffCount > 0))
            {
                return;
            }

            _manageTimeOffViewModel.ToggleListItems(status);

            lvTimeoffRequests.ItemsSource = null;
            lvTimeoffRequests.ItemsSource = _manageTimeOffViewModel.GroupedTimeOffRequests;
        }

        private void DefaultToggle()
        {
            if (_manageTimeOffViewModel == null || _manageTimeOffViewModel.TimeOffRequests == null || _manageTimeOffViewModel.TimeOffRequests.Count == 0)
            {
                return;
            }

            // Defaults apply only while nothing is toggled, so a user's own toggles survive a
            // refresh.
            if (_manageTimeOffViewModel.ToggledRequests.Count != 0)
            {
                return;
            }

            // For example, a refresh carrying "Canceled" toggles Pending, Denied and Canceled; an
            // empty or any other status toggles Approved, Denied and Canceled.
            if (string.IsNullOrWhiteSpace(_updatedStatus) || _updatedStatus != "Canceled")
            {
                _manageTimeOffViewModel.ToggleListItems("Approved");
                _manageTimeOffViewModel.ToggleListItems("Denied");
                _manageTimeOffViewModel.ToggleListItems("Canceled");
            }
            else
            {
                _manageTimeOffViewModel.ToggleListItems("Pending");
                _manageTimeOffViewModel.ToggleListItems("Denied");
                _manageTimeOffViewModel.ToggleListItems("Canceled");
            }

            lvTimeoffRequests.ItemsSource = null;
            lvTimeoffRequests.ItemsSource = _manageTimeOffViewModel.GroupedTimeOffRequests;
        }

        async void ManageTimeoffRequestItemTapped(object sender, ItemTappedEventArgs args)
        {
            if (!Util.Instance.HasValidSession(false))
            {
                return;
            }

            // While the lock is held a repeated tap is ignored, so the details page isn't pushed
            // twice.
            if (!this.AcquireTapLock())
            {
                return;
            }

            BrideLorMainApp.DisplayNetworkError();
            _activityIndicator?.ShowActivityIndicator();
            await ShowManageTimeoffRequestDetails(sender, args);
        }

        async Task ShowManageTimeoffRequestDetails(object sender, ItemTappedEventArgs args)
        {
            _selectedManageTimeoffRequest = (ManageTimeOffRequest)args.Item;

            try
            {
                var manageTimeOffDetailView = new ManageTimeOffDetailsView(_selectedManageTimeoffRequest);
                await Navigation.PushAsync(manageTimeOffDetailView, false);

                // The indicator is hidden only after the push completes; each catch hides it as
                // well.
                _activityIndicator?.HideActivityIndicator();
            }
            catch (AppNetworkError ane)
            {
                Logger.ReportException(ane);
                _activityIndicator?.HideActivityIndicator();

                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk", null);
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                _activityIndicator?.HideActivityIndicator();

                AlertsHelper.DisplayAlertWithDictionaryData("AlertTitle", "ManageTimeOffDetailsError", "AlertOk", null);
            }
            finally
            {
                // Runs whether the push succeeded or failed, so every tap that gets this far is
                // tracked.
                Logger.TrackEvent("User Viewed Manage TimeOff Details");
            }
        }

        private void Handle_ImgTapped(object sender, EventArgs e)
        {
            // Focusing the picker lets a tap on the image open the sort choices.
            SortOrderPicker.Focus();
        }
    }
}
