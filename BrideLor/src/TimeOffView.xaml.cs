/*
 * A page that shows time-off accrual balances and a pull-to-refresh list of time-off requests,
 * bound to the TimeOffViewModel it is given. The constructor links the view model back to the
 * page, loads accruals from Util.Instance and then sets up controls in LoadUIControls, which hides
 * the activity indicator the constructor showed. While the page is visible it listens for an
 * "AppResumed" message and reloads data when the resumed feature is TimeOff. Tapping a request
 * opens one of two detail pages, chosen by permission and status, and picking an accrual policy
 * updates the available and used hour texts.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BrideLor.ViewModels;
using BrideLor.Models;
using BrideLor.Interfaces;
using BrideLor.ViewModels.TimeOff;

namespace BrideLor
{
    public partial class TimeOffView : ContentPage, IPullToRefreshHandler, ITapLock
    {
        public TapLockVars TapLockVars { get; set; }
        readonly IActivityIndicator _activityIndicator;

        TimeOffViewModel _timeOffViewModel;
        /// <summary>
        /// Set from the HasRTOTod permission in LoadUIControls; when true, every tapped request
        /// opens TimeOffDetailsTOD whatever its status.
        /// </summary>
        private bool _isTOD;

        public TimeOffView(TimeOffViewModel timeOffViewModel)
        {
            InitializeComponent();

            NavigationPage.SetHasBackButton(this, false);

            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            // Shown here and hidden at the end of LoadUIControls, so it covers both accrual
            // loading and control setup.
            _activityIndicator.ShowActivityIndicator();

            // The view model keeps a reference back to this page, set before it becomes the
            // binding context.
            timeOffViewModel.View = this;
            _timeOffViewModel = timeOffViewModel;
            BindingContext = _timeOffViewModel;

            _timeOffViewModel.LoadAccrualsData(Util.Instance.TimeOffAccruals);
            LoadUIControls();
        }

        public bool IsCurrentlyRefreshing => TimeOffRequests.IsRefreshing;

        public void EndPullToRefresh() => TimeOffRequests.EndRefresh();

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // App resumed/foregrounded
            MessagingCenter.Subscribe<string, AppConstants.AppFeature>("Notification", "AppResumed", (sender, args) =>
            {
                // Cleared for every resumed feature, before the feature check.
                Util.Instance.MessageType = null;

                // If this isn't the active feature, short circuit
                if (args != AppConstants.AppFeature.TimeOff)
                {
                    return;
                }

                RefreshButton_Clicked(this);
            });
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            MessagingCenter.Unsubscribe<string, AppConstants.AppFeature>("Notification", "AppResumed");
        }

        public async void CreateTimeOffRequest(object sender, EventArgs args)
        {
            // Disabling the button while the modal push is awaited blocks repeat taps, and the
            // IsEnabled triggers turn it gray meanwhile; it is re-enabled afterwards even when the
            // session check fails.
            RequestTimeOff.IsEnabled = false;

            if (Util.Instance.HasValidSession())
            {
                await Navigation.PushModalAsync(new CreateTimeOffRequest());
            }

            RequestTimeOff.IsEnabled = true;
        }

        public async void ShowTimeOffRequestDetails(object sender, ItemTappedEventArgs args)
        {
            TimeOffDetailsViewModel details = (TimeOffDetailsViewModel)args.Item;
            if (Util.Instance.HasValidSession() && this.AcquireTapLock())
            {
                // REQUEST PENDING and REMOVAL PENDING open the modal TOD page, PENDING and
                // APPROVED first fetch full details from the time-off service and then push
                // TimeOffDetails, and any other status opens nothing.
                if (_isTOD || details.TimeOffStatus == "REQUEST PENDING" || details.TimeOffStatus == "REMOVAL PENDING")
                    await Navigation.PushModalAsync(new TimeOffDetailsTOD(details));
                else if (details.TimeOffStatus == "PENDING" || details.TimeOffStatus == "APPROVED")
                    await Navigation.PushAsync(new TimeOffDetails(details.TimeOffRequestId, await BrideLor.Services.Factory.ServiceFactory.CreateTimeOffService().GetNewTimeOffRequestDetails(details.TimeOffRequestId, Util.Instance.SelectedClient.ClientId, Util.Instance.SelectedClient.EmployeeUid.Value, false), true));
            }
        }

        /// <summary>
        /// The optional parameters let the AppResumed handler call this with only a sender; the
        /// indicator is hidden as soon as LoadData returns.
        /// </summary>
        public void RefreshButton_Clicked(object sender = null, EventArgs args = null)
        {
            _activityIndicator.ShowActivityIndicator();
            _timeOffViewModel?.LoadData();
            _activityIndicator.HideActivityIndicator();
        }

        private void LoadUIControls()
        {
            // On iOS the title comes from ToolbarTitleValue and the policy picker is hidden.
            if (Device.RuntimePlatform == "iOS")
            {
                vwTimeOff.Title = ToolbarTitleValue.GetNewPageTitle(this.StyleId, this.BindingContext);
                pickerPolicies.IsVisible = false;
            }

            _isTOD = Util.Instance.AccessPermissions.HasRTOTod;

            slTimeOff.IsVisible = true;

            RecentTimeOffRequestsLabel.Text = ResourceHandler.GetControlValue("UpcomingTimeOff");
            RequestTimeOff.Text = ResourceHandler.GetControlValue("RequestTimeOff");
            lblRetryMessage.Text = ResourceHandler.GetControlValue("lblRetry");

            RequestTimeOff.Clicked += CreateTimeOffRequest;

            // Switches the button background between gray when disabled and blue when enabled,
            // following the IsEnabled changes in CreateTimeOffRequest.
            var disabledTrigger = new Trigger(typeof(Button))
            {
                Property = Button.IsEnabledProperty,
                Value = false
            };

            disabledTrigger.Setters.Add(new Setter
            {
                Property = Button.BackgroundColorProperty,
                Value = AppConstants.ColorGray4
            });

            var enabledTrigger = new Trigger(typeof(Button))
            {
                Property = Button.IsEnabledProperty,
                Value = true
            };

            enabledTrigger.Setters.Add(new Setter
            {
                Property = Button.BackgroundColorProperty,
                Value = AppConstants.ColorBlue2
            });

            RequestTimeOff.Triggers.Add(enabledTrigger);
            RequestTimeOff.Triggers.Add(disabledTrigger);
            _activityIndicator.HideActivityIndicator();
        }

        void ChangeTimeOffTypePickerFocus(object sender, EventArgs e)
        {
            if (!Util.Instance.HasValidSession())
            {
                return;
            }

            // Unfocusing first makes Focus reopen the picker even if it already has focus.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (pickerPolicies.IsFocused)
                {
                    pickerPolicies.Unfocus();
                }

                pickerPolicies.Focus();
            });
        }

        void RefreshTimeOffBalances(object sender, EventArgs args)
        {
            // An index of -1 means nothing is selected and the update is skipped; the same index
            // picks an entry in Balances, so the picker items must follow the order of Balances.
            int accrualIndex = ((Picker)sender).SelectedIndex;
            if (_timeOffViewModel != null && Util.Instance.AppContext.TimeOffVisible && Util.Instance.AppContext.HasViewAccruals && accrualIndex != -1)
            {
                _timeOffViewModel.AccrualPolicyIndex = accrualIndex;
                var accrualDetails = Util.Instance.AppContext.TimeOffContext?.Accruals.Balances[accrualIndex];
                // The "0.##" format drops trailing zeros: a balance of 12.50 shows as "12.5" and
                // 8.00 as "8", followed by the lblHrs resource text.
                _timeOffViewModel.AvailableTitleText = accrualDetails.AvailableBalance.ToString("0.##")+ResourceHandler.GetControlValue("lblHrs"); 
                _timeOffViewModel.UsedTitleText = accrualDetails.UsedHours.ToString("0.##")+ResourceHandler.GetControlValue("lblHrs");
            }
        }
    }
}
