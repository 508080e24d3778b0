/*
 * Turns the tap events of a NewTimeOffViewModel, which is also the page's BindingContext, into
 * navigation: a new request or a pending request opens NewRequestTimeOff modally, and a chosen
 * request pushes NewTimeOffDetailsView. Each handler checks the session and then the tap lock
 * before navigating, and shows a dictionary-keyed alert on failure. OnAppearing reloads data when
 * Util.Instance.RefreshNewTimeOffView is set and subscribes to "AppResumed" messages.
 * OnDisappearing removes that subscription, so it is active only while the page is shown.
 */
using System;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class NewTimeOffView : ContentPage, ITapLock
    {
        private readonly IActivityIndicator _activityIndicator;
        /// <summary>
        /// The handlers read SelectedRequest from this same instance, so it must stay the
        /// BindingContext the list binds to.
        /// </summary>
        private NewTimeOffViewModel _vm;

        /// <summary>
        /// Required by ITapLock; every handler calls this.AcquireTapLock() before it navigates.
        /// </summary>
        public TapLockVars TapLockVars { get; set; }
        public NewTimeOffView()
        {
            InitializeComponent();
            BindingContext = _vm = new NewTimeOffViewModel();
            _vm.TORRequestTapped += ShowTimeOffRequestDetails;
            _vm.PendingRequestTapped += ShowPendingRequestDetails;
            _vm.RequestTimeOffTapped += RequestTimeOff;
            LoadUI();
            // DependencyService.Get returns null when no implementation is registered, so every
            // use goes through ?. instead of failing.
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (Util.Instance.RefreshNewTimeOffView)
            {
                _vm.RefreshTimeOffData();
                // Clearing the flag means later appearances skip the reload until other code sets
                // the flag again.
                Util.Instance.RefreshNewTimeOffView = false;
            }
            _vm.SelectedRequest = null;
            // This runs on every appearance, and the matching Unsubscribe in OnDisappearing keeps
            // repeated appearances from stacking handlers.
            MessagingCenter.Subscribe<string, AppConstants.AppFeature>("Notification", "AppResumed", (sender, feat) =>
            {
                Util.Instance.MessageType = null;//Clearing values after resuming the app
                if (feat == AppConstants.AppFeature.TimeOff)
                {
                    _vm.RefreshTimeOffData(true);
                }
            });
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Unsubscribe<string, AppConstants.AppFeature>("Notification", "AppResumed");
        }

        void LoadUI()
        {
            // The computed title is set only on iOS; other platforms keep whatever the XAML
            // defines.
            if (Device.RuntimePlatform == "iOS")
            {
                vwNewTimeOffView.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
            }

            NavigationPage.SetHasBackButton(this, false);
        }
        private async void RequestTimeOff(object sender = null, EventArgs args = null)
        {
            try
            {
                // The && evaluates the session check first, so the tap lock is never taken when
                // the session is invalid.
                if (Util.Instance.HasValidSession() && this.AcquireTapLock())
                {
                    await Navigation.PushModalAsync(new NewRequestTimeOff(new NewRequestTimeOffParams(DateTime.Now, null)));
                }
            }
            catch (AppNetworkError appNetEx)
            {
                Logger.ReportException(appNetEx);
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                AlertsHelper.DisplayAlertWithDictionaryData("AlertTitle", "TimeOffError", "AlertOk");
            }
        }

        private async void ShowTimeOffRequestDetails(object sender = null, EventArgs args = null)
        {
            if (Util.Instance.HasValidSession() && this.AcquireTapLock())
            {
                try
                {
                    if (Util.Instance.HasValidSession())
                    {
                        // The indicator is shown before the push, and the finally block hides it
                        // whether the push succeeds or throws.
                        _activityIndicator?.ShowActivityIndicator();
                        // SelectedRequest is dereferenced here, so the event must fire only while
                        // a request is selected; OnAppearing resets it to null.
                        await Navigation.PushAsync(new NewTimeOffDetailsView(new NewTimeOffDetailsParams(_vm.SelectedRequest.TimeOffRequestId, _vm.SelectedRequest.NewTimeOffDateFormatted)), false);
                    }
                }
                catch (AppNetworkError appNetEx)
                {
                    Logger.ReportException(appNetEx);
                    AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
                }
                catch (Exception ex)
                {
                    Logger.ReportException(ex);
                    AlertsHelper.DisplayAlertWithDictionaryData("AlertTitle", "TimeOffError", "AlertOk");
                }
                finally
                {
                    _activityIndicator?.HideActivityIndicator();
                    // Being in finally, this event is recorded even when the navigation failed.
                    Logger.TrackEvent("User Viewed New TimeOff Details");
                }
            }
        }
        private async void ShowPendingRequestDetails(object sender = null, EventArgs args = null)
        {
            if (Util.Instance.HasValidSession() && this.AcquireTapLock())
            {
                try
                {
                    if (Util.Instance.HasValidSession())
                    {
                        // The editor page is reused for pending requests, with the existing
                        // request id passed by name in place of null.
                        await Navigation.PushModalAsync(new NewRequestTimeOff(new NewRequestTimeOffParams(DateTime.Now, timeOffRequestId: _vm.SelectedRequest.TimeOffRequestId)));
                    }
                }
                catch (AppNetworkError appNetEx)
                {
                    Logger.ReportException(appNetEx);
                    AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
                }
                catch (Exception ex)
                {
                    Logger.ReportException(ex);
                    AlertsHelper.DisplayAlertWithDictionaryData("AlertTitle", "TimeOffError", "AlertOk");
                }
                finally
                {
                    Logger.TrackEvent("User Viewed New TimeOff Details");
                }
            }
        }
    }
}
