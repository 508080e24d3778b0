using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using FormsToolkit;
using Newtonsoft.Json;
using BrideLor.Authentication;
using BrideLor.Helpers;
using BrideLor.Interfaces;
using BrideLor.Models.Auth;
using BrideLor.Models.Calendar;
using BrideLor.Models.Chat;
using BrideLor.Models.ManageTimeOff;
using BrideLor.Models.ManagerDashboard;
using BrideLor.Models.Recognition;
using BrideLor.Models.Time;
using BrideLor.Models.TimeOff;
using BrideLor.Services.Factory;
using BrideLor.ViewModels.Dashboard;
using BrideLor.ViewModels.ManagerDashboard;
using Plugin.Geolocator.Abstractions;
using Splat;
using Xamarin.Auth;
using Xamarin.Forms;
using BrideLor.Models;

namespace BrideLor
{
    /// <summary>
    /// Process-wide singleton holding the signed-in user's state. It also receives server-time
    /// updates through IObservableDataHandler.
    /// </summary>
    public class Util : IObservableDataHandler<ServerTimeModel>
    {
        /// <summary>
        /// Created once on first access. The private constructor below keeps it the only instance.
        /// </summary>
        public static Util Instance { get; } = new Util();

        /// <summary>
        /// Prevents a default instance of the <see cref="Util"/> class from being created.
        /// </summary>
        private Util() { }

        /// <summary>
        /// Set to the device clock when the singleton is created, not at each sign-in. ClearData
        /// does not reset it.
        /// </summary>
        public DateTime CalendarSelectedDate { get; set; } = DateTime.Now;

        /// <summary>
        /// Gets or sets the type of the message.
        /// </summary>
        /// <value>The type of the message.</value>
        public string MessageType { get; set; }

        /// <summary>
        /// Gets or sets the message tag.
        /// </summary>
        /// <value>The message tag.</value>
        public string MessageTag { get; set; }

        /// <summary>
        /// Gets or sets the device registration ID.
        /// </summary>
        /// <value>The device registration ID.</value>
        public string DeviceRegistrationId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether app is resumed or not
        /// </summary>
        /// <value>The app is restored or resumed</value>
        public bool AppResumed { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to hide activity indicator
        /// </summary>
        /// <value>boolean</value>
        public bool HideActivityIndicator { get; set; }

        /// <summary>
        /// Gets or sets the dashboard context
        /// </summary>
        /// <value>Dashboard Context</value>
        public DashboardContext DashboardContext { get; set; }

        /// <summary>
        /// Gets or sets the application context.
        /// </summary>
        /// <value>The application context.</value>
        public AppContext AppContext { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user session is still valid or not.
        /// </summary>
        /// <value>The valid session.</value>
        public bool ValidSession { get; set; }

        /// <summary>
        /// Gets a value indicating whether the user session is still valid or not.
        /// </summary>
        /// <value>The valid session.</value>
        public bool ValidRecognitionSession => Instance.RecognitionAuthTokenResponse != null;

        /// <summary>
        /// Gets or sets the authentication result.
        /// </summary>
        /// <value>The authentication result.</value>
        public AuthResult AuthResult { get; set; }

        /// <summary>
        /// Gets or sets the active clients for an authenticated user.
        /// </summary>
        /// <value>The active clients.</value>
        public List<ActiveClient> ActiveClients { get; set; }

        /// <summary>
        /// Gets or sets the selected client.
        /// </summary>
        /// <value>The selected client.</value>
        public ActiveClient SelectedClient { get; set; }

        /// <summary>
        /// Gets or sets the user information.
        /// </summary>
        /// <value>The user information.</value>
        public UserInfoModel UserInfo { get; set; }

        /// <summary>
        /// Gets or sets the time off accruals.
        /// </summary>
        /// <value>The time off accruals.</value>
        public TimeOffAccrualModel TimeOffAccruals { get; set; }

        /// <summary>
        /// Gets or sets the removed time off requests for an user.
        /// </summary>
        /// <value>The removed time off requests.</value>
        public List<string> RemovedTimeOffRequests { get; set; }

        /// <summary>
        /// Gets or sets the new time off request for an user.
        /// </summary>
        /// <value>The new time off requests.</value>
        public List<TimeOffRequestsModel> NewTimeOffRequests { get; set; }

        /// <summary>
        /// Gets or sets the all paystubs for an user.
        /// </summary>
        /// <value>The all paystubs.</value>
        public List<PreviousPayStubModel> AllPaystubs { get; set; }

        /// <summary>
        /// Gets or sets the employee tasks for an user.
        /// </summary>
        /// <value>The employee tasks.</value>
        public List<EmployeeTask> EmployeeTasks { get; set; }

        /// <summary>
        /// Gets or sets the employee notifications for an user.
        /// </summary>
        /// <value>The employee notifications.</value>
        public List<EmployeeNotification> EmployeeNotifications { get; set; }

        /// <summary>
        /// Gets or sets the manage time off requests.
        /// </summary>
        /// <value>The manage time off requests.</value>
        public List<ManageTimeOffRequest> ManageTimeOffRequests { get; set; }

        /// <summary>
        /// Gets or sets the multi factor authentication response date.
        /// </summary>
        /// <value>The multi factor authentication response data.</value>
        public MFAResponse MFAResponseData { get; set; }

        /// <summary>
        /// Gets or sets the server time.
        /// </summary>
        /// <value>The server time.</value>
        public DateTime ServerTime { get; set; }

        /// <summary>
        /// Gets or sets the last punch created time on device.
        /// </summary>
        /// <value>The last punch created time on device.</value>
        public DateTime LastPunchCreatedTimeOnDevice { get; set; }

        /// <summary>
        /// Gets or sets the last punch for an user.
        /// </summary>
        /// <value>The clock status.</value>
        public Punch LastPunch { get; set; }

        /// <summary>
        /// Gets or sets the last punch response from server.
        /// </summary>
        /// <value>The last punch response.</value>
        public PunchResponse LastPunchResponse { get; set; }

        /// <summary>
        /// Gets or sets the last punch response on home view.
        /// </summary>
        /// <value>The last punch response on home view.</value>
        public Punch LastPunchOnHome { get; set; }

        /// <summary>
        /// Gets or sets the time zone.
        /// </summary>
        /// <value>The time zone.</value>
        public string TimeZone { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the device can support fingerprint or not.
        /// </summary>
        /// <value><c>true</c>, the device supports fingerprint. <c>false</c> otherwise.</value>
        public bool CanDeviceSupportBiometry { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the fingerprint is configured or not for the device.
        /// </summary>
        /// <value><c>true</c>, the device supports fingerprint configuration. <c>false</c> otherwise.</value>
        public bool IsBiometryConfiguredOnDevice { get; set; }

        /// <summary>
        /// Gets or sets the type of the biometry on ios device.
        /// </summary>
        /// <value>The type of the biometry <see cref="Consts.UserDefault.FaceId" />and <see cref="Consts.UserDefault.FingerPrint"/>.</value>
        public string BiometryTypeiOS { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user name has been changed?.
        /// </summary>
        /// <value><c>true</c> if username has been changed; otherwise, <c>false</c>.</value>
        public bool UsernameChanged { get; set; }

        /// <summary>
        /// Gets or sets the current username.
        /// </summary>
        /// <value>The current username.</value>
        public string CurrentUsername { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether android fingerprint error has been reported or not.
        /// </summary>
        /// <value><c>true</c> if android fingerprint error has been reported already; otherwise, <c>false</c> to report error.</value>
        public bool AndroidFingerPrintErrorReported { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether isinternaluser.
        /// </summary>
        /// <value>The is internal user.</value>
        public bool IsInternalUser { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether accesspermissions.
        /// </summary>
        /// <value>The accesspermissions.</value>
        public AuthorizedAccess AccessPermissions { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether User installed LMS app on his device. Set to true when app is available, false otherwise.
        /// </summary>
        /// <value>The is LMS app installed.</value>
        public bool IsLMSAppInstalled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether User installed Ximble app on his device. Set to true when app is available, false otherwise.
        /// </summary>
        /// <value>The is Ximble app installed.</value>
        public bool IsXimbleAppInstalled { get; set; }

        /// <summary>
        /// Gets or sets the the token to generate Ximble url.
        /// </summary>
        /// <value>The Ximble token.</value>
        public string XimbleToken { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether time off requests has been updated or not.
        /// </summary>
        /// <value><c>true</c> if the time off requests has been updated; otherwise, <c>false</c>.</value>
        public bool TimeOffRequestsUpdated { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether refresh my team & manage employees.
        /// </summary>
        /// <value><c>true</c>, reload the view models when true; otherwise, and <c>false</c>.</value>
        public bool RefreshMyTeam { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether TimeSheet has been updated or not.
        /// </summary>
        /// <value><c>true</c> if time sheet has been updated; otherwise, <c>false</c>.</value>
        public bool TimeSheetUpdated { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether calendar needs to be refreshed or not.
        /// </summary>
        /// <value><c>true</c> if is calendar dirty; otherwise, <c>false</c>.</value>
        public bool IsCalendarDirty { get; set; }

        /// <summary>
        /// Gets or sets the resource path for localization.
        /// </summary>
        /// <value>The resource path.</value>
        public string ResourcePath { get; set; }

        /// <summary>
        /// Gets or sets the home page context.
        /// </summary>
        /// <value>The home page context.</value>
        public HomePage HomePageContext { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Exceptions Count tile needs to be refreshed or not.
        /// </summary>
        /// <value><c>true</c> if exceptions count tile is dirty; otherwise, <c>false</c>.</value>
        public bool HasCurrentPayPeriodExceptions { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Exceptions Count tile needs to be refreshed or not.
        /// </summary>
        /// <value><c>true</c> if exceptions count tile is dirty; otherwise, <c>false</c>.</value>
        public bool HasPreviousPayPeriodExceptions { get; set; }

        /// <summary>
        /// Gets or sets the Pending Tasks Count on footer
        /// </summary>
        /// <value>The Pending Tasks Count.</value>
        public int PendingTasksCount { get; set; }

        /// <summary>
        /// Gets or sets the Unread Chat Messages Count on footer
        /// </summary>
        /// <value>The Unread Chat Messages Count.</value>
        public int UnreadChatMessagesCount { get; set; }

        /// <summary>
        /// Gets or sets which page from Manager Dashboard is currently viewed (Home or Time Card)
        /// </summary>
        /// <value>The Currently Viewing page.</value>
        public CurrentlyViewing ManagerDashboardCurrentlyViewing { get; set; }

        /// <summary>
        /// Gets or sets the selected manage time off request from the Dashboard's summary tab.
        /// </summary>
        /// <value>The selected manage time off request.</value>
        public ManageTimeOffRequest SelectedManageTimeOffRequest { get; set; }

        /// <summary>
        /// Gets or sets the selected manage time off request old status.
        /// </summary>
        /// <value>The selected manage time off request old status.</value>
        public string SelectedManageTimeOffRequestOldStatus { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Manager Dashboard Summary Tab needs to be refreshed or not.
        /// </summary>
        /// <value><c>true</c> if summary tab is dirty; otherwise, <c>false</c>.</value>
        public bool RefreshSummaryTab { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Manager Time Card Tab needs to be refreshed or not.
        /// </summary>
        /// <value><c>true</c> if time card tab is dirty; otherwise, <c>false</c>.</value>
        public bool RefreshManagerTimeCard { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether exception counts needs to be refreshed or not.
        /// </summary>
        /// <value><c>true</c> if exception counts is dirty; otherwise, <c>false</c>.</value>
        public bool UpdateTimeCardExceptionCounts { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether manager's employees time cards list needs to be reloaded/reflected in UI
        /// </summary>
        /// <value><c>true</c> if time cards list needs to be reloaded/reflected in UI; otherwise, <c>false</c>.</value>
        public bool UpdateTimeCardsList { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether manage employee pay period view needs to be refreshed or not.
        /// </summary>
        /// <value><c>true</c> if is manage employee pay period view is dirty; otherwise, <c>false</c>.</value>
        public bool RefreshManageEmployeePayPeriodView { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether manage employee daily details view needs to be refreshed or not.
        /// </summary>
        /// <value><c>true</c> if is manage employee pay period view is dirty; otherwise, <c>false</c>.</value>
        public bool RefreshManageEmployeeDailyDetailsView { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Manager Time Off Tab needs to be refreshed or not.
        /// </summary>
        /// <value><c>true</c> if time off tab is dirty; otherwise, <c>false</c>.</value>
        public bool RefreshTimeOffTab { get; set; }

        /// <summary>
        /// Gets or sets the manager's selected employee time card exceptions.
        /// </summary>
        /// <value>The employee time card exceptions.</value>
        public List<TimeCardExceptionOccurrence> EmployeeTimeCardExceptions { get; set; }

        /// <summary>
        /// Gets or sets the manager's selected employee missed punch requests.
        /// </summary>
        /// <value>The employee missed punch requests.</value>
        public List<PunchData> EmployeeMissedPunchRequests { get; set; }

        /// <summary>
        /// Gets or sets the manager's selected employee's profile.
        /// </summary>
        /// <value>The selected employee.</value>
        public ManageEmployeeProfileModel SelectedEmployee { get; set; }

        /// <summary>
        /// Gets or sets the model holding information of Employees that reports to he Supervisor.
        /// </summary>
        /// <value>The MyTeam.</value>
        public List<MyTeamModel> MyTeam { get; set; }

        /// <summary>
        /// Gets or sets the model holding information for manageable employees
        /// </summary>
        /// <value>The Manage Employees.</value>
        public List<MyTeamModel> ManageEmployees { get; set; }

        /// <summary>
        /// Gets or sets the tenant identifier.
        /// </summary>
        /// <value>The Tenant Id.</value>
        public string TenantId { get; set; }

        /// <summary>
        /// Gets or sets the manager's employee time card list.
        /// </summary>
        /// <value>The manager's employee time card list.</value>
        public List<EmployeePayPeriodReview> EmployeeTimeCardList { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether time off view of home screen needs to be refreshed or not.
        /// </summary>
        /// <value><c>true</c> if is new time off view is dirty; otherwise, <c>false</c>.</value>
        public bool RefreshNewTimeOffView { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether time off home tile on home screen needs to be refreshed or not.
        /// </summary>
        /// <value><c>true</c> if refresh new time off tile; otherwise, <c>false</c>.</value>
        public bool RefreshNewTimeOffTile { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the sort criteria
        /// </summary>
        /// <value>The Sort index of TOR</value>
        public int TORSortIndex { get; set; }

        /// <summary>
        /// Gets or sets the Sso Identifier provider info during login
        /// </summary>
        /// <value>The Sso Identify Provider info.</value>
        public SSOIdentityProviderInfo SSOIdentityProviderInfo { get; set; }

        /// <summary>
        /// Gets or sets the property if user profile picture changed
        /// </summary>
        /// <value><c>true</c> if profile is updated; otherwise, <c>false</c>.</value>
        public bool ProfilePictureUpdated { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether User profile picture deleted.
        /// </summary>
        public bool ProfilePictureDeleted { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether document tile needs to be Refreshed.
        /// </summary>
        /// <value><c>true</c> if refresh Document tile; otherwise, <c>false</c>.</value>
        public bool RefreshDocumentTile { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether company tile needs to be Refreshed.
        /// </summary>
        /// <value><c>true</c> if refresh company tile; otherwise, <c>false</c>.</value>
        public bool RefreshCompanyNewsTile { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Manager To trigger update for profile picture and Activity Indicator
        /// </summary>
        /// <value><c>true</c>, Only when Absence is recorded for Employee; otherwise, <c>false</c>.</value>
        public bool ManagerRecordedAbsence { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the Current Page is a Modal View
        /// </summary>
        /// <value><c>true</c>, the Current view that to be shown to the user is a Modal view; otherwise, <c>false</c>.</value>
        public bool IsCurrentViewModal { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the list of Recognition to be refreshed.
        /// </summary>
        /// <value><c>true</c>, the recognition list will be refreshed; otherwise, <c>false</c>.</value>
        public bool RefreshRecognitionList { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the incomplete punch survey has been submitted or not.
        /// </summary>
        /// <value><c>true</c>incomplete punch survey has been submitted, <c>false</c> incomplete punch survey has not filled yet.</value>
        public bool PunchSurveySubmitted { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the Recognition.
        /// </summary>
        /// <value><c>true</c>, the recognition filter changed; otherwise, <c>false</c>.</value>
        public bool ChangeRecognitionFilterToReceived { get; set; }

        /// <summary>
        /// Cleared on logout.
        /// </summary>
        public List<RelationshipType> EmergencyContactRelationship { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the schedule fetch failed/had errors
        /// </summary>
        /// <value><c>true</c>, schedule fetch failed; otherwise, <c>false</c>.</value>
        public bool IsScheduleFetchFailed { get; set; }

        /// <summary>
        /// Gets or sets the user calendar
        /// </summary>
        /// <value>The list of events in the user's schedule, otherwise an empty list.</value>
        public List<UserCalendarEventModel> MySchedule { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the shoutouts feature is toggled on
        /// </summary>
        /// <value><c>true</c>, shoutouts feature is toggled on; otherwise, <c>false</c>.</value>
        public bool IsShoutoutsFeatureToggled { get; set; } = false;

        /// <summary>
        /// Gets or sets current position when punch toggle is on
        /// </summary>
        /// <value>Punch toggle current position.</value>
        public Position StoredPosition { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether location permission was restricted or not.
        /// </summary>
        /// <value><c>true</c> if location permission was restricted or not.</value>
        public bool PunchWasRestricted { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether chat SDK sync has completed.
        /// </summary>
        /// <value>true if chat sdk synced with twilio.</value>
        public bool ChatSdkSyncCompleted { get; set; }

        /// <summary>
        /// HasChannels and ChatUsers are not reset by ClearData or ResetChatData, so they outlive a
        /// logout.
        /// </summary>
        public bool HasChannels { get; set; }

        public ChatDataModel ChatData { get; set; }

        public Dictionary<string, Member> ChatUsers { get; set; }

        public bool ConversationLoaded { get; set; }

        public string CurrentChatUserId { get; set; }

        public string ResetUnreadMessageCountOnChannelId { get; set; }

        public bool ResetUnreadMessagesOnChannel { get; set; }

        public bool ShouldUpdateChatList { get; set; }

        public TwilioNotificationModel ChatNotificationData { get; set; }

        /// <summary>
        /// A non-null value is all ValidRecognitionSession checks. No expiry is read from it.
        /// </summary>
        public AuthTokenResponseModel RecognitionAuthTokenResponse { get; set; }

        public UserProfile RecognitionUserProfile { get; set; }

        /// <summary>
        /// Gets or sets the Recognition Data.
        /// </summary>
        /// <value>Recognition data from Recognition Api.</value>
        public RecognitionPaginatedResult<RecognitionModel> Recognitions { get; set; }

        /// <summary>
        /// Gets or sets the Recognition Badges Data.
        /// </summary>
        /// <value>Recognition Badges data from Recognition Api.</value>
        public List<Badge> RecognitionBadges { get; set; }

        /// <summary>
        /// Reset on logout so the flag is fetched again for the next user.
        /// </summary>
        public bool PunchFeatureFlagFetched { get; set; }

        public bool RTOTODFeatureFlagFetched { get; set; }

        /// <summary>
        /// Allows only one recognition token refresh attempt per sign-in. ClearData sets it back to
        /// false.
        /// </summary>
        private bool FetchRecognitionTokenOnce { get; set; }

        /// <summary>
        /// Log out the application and clear the user data and log out the application
        /// </summary>
        /// <returns>The app.</returns>
        public void LogoutApp(Page page)
        {
            // User data is cleared before the login page is queued, so nothing built after this
            // sees the old user's state.
            ClearData();
            // Unlike the parameterless overload, this one expects the credentials service to be
            // registered and lets exceptions reach the caller.
            Locator.Current.GetService<AccessCredentialsMaintainer>().ClearCredentials();
            // Queued to the UI thread so this can be called from background work. The page swap
            // runs after this method returns.
            Device.BeginInvokeOnMainThread(() =>
            {
                Xamarin.Forms.Application.Current.MainPage = new CustomNavigationPage(new LoginView(), true);
            });
        }

        /// <summary>
        /// Adapter that forwards observer callbacks to the handler, here Util itself. OnCompleted
        /// is ignored.
        /// </summary>
        private class ServerTimeLoader : IObserver<ServerTimeModel>
        {
            private readonly IObservableDataHandler<ServerTimeModel> _handler;
            public ServerTimeLoader(IObservableDataHandler<ServerTimeModel> handler)
            {
                _handler = handler;
            }

            public void OnNext(ServerTimeModel value)
            {
                _handler.Initialize(value);
            }

            public void OnError(Exception error)
            {
                _handler.HandleError(error);
            }

            public void OnCompleted()
            {
            }
        }

        /// <summary>
        /// Log out the application and clear the user data and log out the application
        /// </summary>
        /// <returns>The app.</returns>
        public void LogoutApp()
        {
            // Exceptions are only reported, so a failed logout leaves the caller running.
            try
            {
                ClearData();
                // The null-conditional lets logout go on when the credentials service is not
                // registered.
                Locator.Current.GetService<AccessCredentialsMaintainer>()?.ClearCredentials();
                Device.BeginInvokeOnMainThread(() =>
                {
                    Xamarin.Forms.Application.Current.MainPage = new CustomNavigationPage(new LoginView(), true);
                });
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
            }
        }

        /// <summary>
        /// Clears utility user data
        /// </summary>
        private void ClearData()
        {
            // Resets per-user state on logout. Fields not listed here, such as
            // DeviceRegistrationId, AppContext, DashboardContext and CurrentUsername, keep their
            // values.
            this.AuthResult = null;
            ActiveClients = null;
            SelectedClient = null;
            UserInfo = null;
            LastPunch = null;
            LastPunchResponse = null;
            LastPunchOnHome = null;
            // MinValue marks "no punch recorded on this device".
            LastPunchCreatedTimeOnDevice = DateTime.MinValue;
            AccessPermissions = null;
            StateHelper.Instance.ClearData();
            ValidSession = false;
            RecognitionAuthTokenResponse = null;
            FetchRecognitionTokenOnce = false;
            IsLMSAppInstalled = false;
            IsXimbleAppInstalled = false;
            XimbleToken = null;
            TimeOffRequestsUpdated = false;
            TimeSheetUpdated = false;
            IsCalendarDirty = false;
            HomePageContext = null;
            // The footer count subscriptions are removed here so a later session can subscribe
            // again without duplicate handlers.
            MessagingCenter.Unsubscribe<string>("Footer", "UpdateTasksCounts");
            MessagingCenter.Unsubscribe<string>("Footer", "UpdateUnreadChatMessagesCounts");
            EmployeeTasks = null;
            EmployeeNotifications = null;
            MessageType = null;
            MessageTag = null;
            ManageTimeOffRequests = null;
            SelectedEmployee = null;
            RefreshManagerTimeCard = false;
            RefreshMyTeam = false;
            RefreshManageEmployeePayPeriodView = false;
            RefreshManageEmployeeDailyDetailsView = false;
            UpdateTimeCardExceptionCounts = false;
            UpdateTimeCardsList = false;
            RefreshTimeOffTab = false;
            EmployeeTimeCardExceptions = null;
            EmployeeMissedPunchRequests = null;
            MyTeam = null;
            ManageEmployees = null;
            // Set to empty rather than null, so code reading TenantId after logout gets a non-null
            // string.
            TenantId = String.Empty;
            EmployeeTimeCardList = null;
            RefreshNewTimeOffView = false;
            RefreshNewTimeOffTile = false;
            RefreshDocumentTile = false;
            TORSortIndex = 0;
            // The provider info object is kept. Only its per-login Url and Callbacks are cleared.
            if (SSOIdentityProviderInfo != null)
            {
                SSOIdentityProviderInfo.Url = null;
                SSOIdentityProviderInfo.Callbacks = null;
            }
            EmergencyContactRelationship = null;
            IsScheduleFetchFailed = false;
            MySchedule = null;
            IsShoutoutsFeatureToggled = false;
            ChangeRecognitionFilterToReceived = false;
            StoredPosition = null;
            PunchWasRestricted = false;
            PunchSurveySubmitted = false;
            RecognitionUserProfile = null;
            Recognitions = null;

            // Stops tracking only if it is running, because ToggleLocationTracking flips the
            // current state.
            if (LocationServicesHelper.IsTracking)
            {
                LocationServicesHelper.ToggleLocationTracking();
            }

            ResetChatData();
            PunchFeatureFlagFetched = false;
            RTOTODFeatureFlagFetched = false;
        }

        /// <summary>
        /// Clears the channel list in place, so any holder of ChatData.Channels sees it emptied. A
        /// null ChatData or Channels is skipped.
        /// </summary>
        public void ResetChatData()
        {
            ChatData?.Channels?.Clear();
            ConversationLoaded = false;
            ChatNotificationData = null;
            UnreadChatMessagesCount = 0;
            ChatSdkSyncCompleted = false;
        }

        /// <summary>
        /// Gets the employeeId. By default we need to generate GUID using EmployeeUid and ClientId to make an API call
        /// </summary>
        /// <returns>The employee identifier.</returns>
        public Guid GetEmployeeId()
        {
            // Throws if SelectedClient is null. This method assumes a client has been chosen.
            var employeeUid = Instance.SelectedClient.EmployeeUid;
            int? clientId = Instance.SelectedClient.ClientId;

            // Guid.Empty is returned when either id is missing, so callers must treat Guid.Empty
            // as "no employee".
            if (!employeeUid.HasValue || !clientId.HasValue)
            {
                return Guid.Empty;
            }

            // Packs both ids into one GUID. The employee uid bytes start at offset 0 and the
            // client id's four bytes fill offsets 12 to 15. Unused bytes stay zero.
            byte[] bytes = new byte[16];
            BitConverter.GetBytes(employeeUid.Value).CopyTo(bytes, 0);
            // BitConverter uses the platform byte order. On little-endian devices, client id 1
            // puts 01 00 00 00 in bytes 12 to 15.
            BitConverter.GetBytes(clientId.Value).CopyTo(bytes, 12);
            return new Guid(bytes);
        }

        /// <summary>
        /// App going to back ground message can be sent
        /// </summary>
        /// <returns>The App background.</returns>
        public void AppBackGround()
        {
            // Sent on the UI thread with payload true. Subscribers of "BackGroundAction" must
            // expect a bool argument.
            Device.BeginInvokeOnMainThread(() =>
            {
                MessagingCenter.Send(BrideLorMainApp.Instance, "BackGroundAction", true);
            });
        }

        /// <summary>
        /// UnSubscribe AppGoesToBackground
        /// </summary>
        /// <returns>The App background.</returns>
        public void AppBackGroundUnSubscribe()
        {
            MessagingCenter.Unsubscribe<BrideLorMainApp, DateTime>(this, "BackGroundAction");
        }

        /// <summary>
        /// ask the user to login again
        /// </summary>
        public void AskTheUserToLoginAgain(Exception ex = null, bool promptToLoginWithPassword = true)
        {
            // The alert is optional, but the session is always marked invalid and a logout is
            // requested.
            if (promptToLoginWithPassword)
            {
                AlertsHelper.DisplayAlertWithDictionaryData("AlertTitle", "RefreshTokenExpired", "AlertOk");
            }

            ValidSession = false;
            // Logout is requested through MessagingCenter. The actual sign-out is done by whoever
            // subscribes to "Logout".
            MessagingCenter.Send("LogoutApp", "Logout");
            if (ex != null)
            {
                Logger.ReportException(ex);
            }
        }

        /// <summary>
        /// Prompt the user for failure on fetching recognition token.
        /// </summary>
        public void PromptTheUserForRecognitionTokenFetchFailure(Exception ex = null)
        {
            // Only informs the user. Unlike the main session, nothing is logged out here.
            AlertsHelper.DisplayAlertWithDictionaryData("AlertTitle", "RecognitionRefreshTokenExpired", "AlertOk");
            if (ex != null)
            {
                Logger.ReportException(ex);
            }
        }

        /// <summary>
        /// check if a valid session exists
        /// </summary>
        public bool HasValidSession(bool promptToLoginWithPassword = false)
        {
            // Returns false without prompting when ValidSession is already false. Expiry is only
            // checked for a session marked valid.
            try
            {
                if (ValidSession)
                {
                    var accessToken = Instance.AuthResult?.Access_Token;
                    var utcNowWithOffset = DateTimeOffset.UtcNow;
                    if (accessToken != null)
                    {
                        // Expires is converted to a DateTime and moved to UTC before comparing. A
                        // value that cannot be parsed throws and goes to the catch below.
                        var expiryDateTime = new DateTimeOffset(Convert.ToDateTime(accessToken.Expires).ToUniversalTime());
                        if (utcNowWithOffset > expiryDateTime)
                        {
                            // AskTheUserToLoginAgain sets ValidSession to false, so the return
                            // below reports the expired session.
                            AskTheUserToLoginAgain(null, promptToLoginWithPassword);
                        }
                    }
                    else
                    {
                        // A valid-marked session without an access token is treated as expired.
                        AskTheUserToLoginAgain(null, promptToLoginWithPassword);
                    }
                }

                return ValidSession;
            }
            catch (Exception ex)
            {
                // The catch path always shows the login alert, whatever promptToLoginWithPassword
                // says.
                AskTheUserToLoginAgain(ex);
                return ValidSession;
            }
        }

        /// <summary>
        /// check if a valid recognition session exists
        /// </summary>
        public async Task<bool> HasValidRecognitionSession()
        {
            try
            {
                // A refresh is attempted only when no recognition token is held and no attempt has
                // been made since sign-in.
                if (!ValidRecognitionSession)
                {
                    if (!FetchRecognitionTokenOnce)
                    {
                        await Locator.Current.GetService<AccessCredentialsMaintainer>().RefreshRecognitionTokenAsync();
                        if (Instance.RecognitionAuthTokenResponse == null)
                        {
                            PromptTheUserForRecognitionTokenFetchFailure();
                        }

                        // Set even when the refresh returned nothing, so later calls prompt
                        // instead of retrying.
                        FetchRecognitionTokenOnce = true;
                    }
                    else
                    {
                        PromptTheUserForRecognitionTokenFetchFailure();
                    }
                }

                return ValidRecognitionSession;
            }
            catch (Exception ex)
            {
                PromptTheUserForRecognitionTokenFetchFailure(ex);
                // A thrown refresh also uses up the single attempt.
                FetchRecognitionTokenOnce = true;
                return ValidRecognitionSession;
            }
        }

        /// <summary>
        /// Decrypts the token.
        /// </summary>
        /// <returns>The token.</returns>
        /// <param name="token">Token.</param>
        public string DecryptToken(string token)
        {
            // Null, blank or short tokens (10 characters or fewer) come back unchanged.
            var decryptToken = token;
            if (!string.IsNullOrWhiteSpace(token))
            {
                const int secretCharCount = 10;
                if (token.Length > secretCharCount)
                {
                    // Moves the last 10 characters to the front. For example, "ABCDEFGHIJKL"
                    // becomes "CDEFGHIJKLAB".
                    decryptToken = token.Substring(token.Length - secretCharCount) + token.Substring(0, token.Length - secretCharCount);
                }
                else
                {
                    decryptToken = token;
                }
            }

            return decryptToken;
        }

        /// <summary>
        /// Asks the server for its time for the signed-in employee; Initialize takes the answer.
        /// </summary>
        public void CheckServerStatus()
        {
            var client = Instance.SelectedClient;
            if (client?.EmployeeUid != null && HasValidSession())
            {
                ServiceFactory.CreateTimePunchService()
                    .GetServerTime(client.ClientId, client.EmployeeUid.Value)
                    .Subscribe(new ServerTimeLoader(this));
            }
        }

        /// <summary>
        /// Receives server time from the observer. A null value leaves ServerTime untouched.
        /// </summary>
        public void Initialize(ServerTimeModel serverTime)
        {
            if (serverTime != null)
            {
                var currentSecond = DateTime.Now;
                // Takes the date, hour and minute from the server and the second from the device
                // clock, so the server's seconds are dropped.
                Instance.ServerTime = new DateTime(serverTime.Time.Year, serverTime.Time.Month, serverTime.Time.Day, serverTime.Time.Hour, serverTime.Time.Minute, currentSecond.Second);
                // The time event is raised before the time zone event. The time zone passed is the
                // stored TimeZone, which this method does not change.
                BrideLorMainApp.Instance?.TriggerTimeChange?.Invoke(Instance.ServerTime);

                BrideLorMainApp.Instance?.TriggerTimeZoneChange?.Invoke(Instance.TimeZone);
            }
        }

        /// <summary>
        /// Errors are ignored, so ServerTime keeps its previous value.
        /// </summary>
        void IObservableDataHandler<ServerTimeModel>.HandleError(Exception exc)
        {
        }

        /// <summary>
        /// Sets username if FP username is different but enabled
        /// </summary>
        public void SetUsernameWithFPUsername()
        {
            // The biometric username replaces the stored username only when biometrics are enabled
            // and a name was saved for them.
            if (BrideLor.Settings.BiometricAuthenticationEnabled)
            {
                var savedUsernameForFP = BrideLor.Settings.UsernameForFP;
                if (!string.IsNullOrEmpty(savedUsernameForFP))
                {
                    BrideLor.Settings.UserName = savedUsernameForFP;
                }
            }
        }

        /// <summary>
        /// Truncates to two decimals.
        /// </summary>
        /// <returns>The to two decimals.</returns>
        /// <param name="input">Input.</param>
        public string TruncateToTwoDecimals(double input)
        {
            // Values with more than two decimals are floored to two. Shorter ones are only padded.
            double output = input;

            // desiredOutput 24.5511 would return 24.55. Since we need 24.5500 as output we will check the input value
            if (input.ToString("00.00##").Length > 5)
            {
                // Example: 24.5511 becomes 2455.11, floored to 2455, giving "24.55". For negatives
                // Math.Floor moves away from zero, so -1.239 gives "-1.24".
                output = Math.Floor(input * 100) / 100;
            }

            // Always two decimals. 24.5 gives "24.50" and 3 gives "3.00".
            return output.ToString("#0.00");
        }

        /// <summary>
        /// Loads the BrideLor Master Detail View
        /// </summary>
        /// <param name="passwordExpiring"></param>
        /// <param name="isRefresh"></param>
        public void LoadHome(PasswordExpiring passwordExpiring, bool isRefresh = false, bool reloadHome = false)
        {
            // Platforms other than Android and iOS leave MainPage unchanged.
            if (Device.RuntimePlatform == Device.Android)
            {
                // On Android HomePageContext is not set here.
                Xamarin.Forms.Application.Current.MainPage = new DashboardMasterDetailView(passwordExpiring, isRefresh, reloadHome);
            }
            else if (Device.RuntimePlatform == Device.iOS)
            {
                // Requires AppContext and its HomeContext to be set. Otherwise this throws a
                // NullReferenceException.
                HomePageContext = new HomePage(Instance.AppContext.HomeContext.HomeViewModel, passwordExpiring);
                Xamarin.Forms.Application.Current.MainPage = new CustomNavigationPage(HomePageContext, true);
            }
        }

        /// <summary>
        /// Compares the strings.
        /// </summary>
        /// <returns>The strings.</returns>
        /// <param name="str1">String 1.</param>
        /// <param name="str2">String 2.</param>
        public int CompareStrings(string str1, string str2)
        {
            // Returns 0 for equal and 1 for different, never a negative value. It is an equality
            // test, not an ordering.
            if (string.IsNullOrWhiteSpace(str1) && string.IsNullOrWhiteSpace(str2))
            {
                return 0;
            }
            else if (string.IsNullOrWhiteSpace(str1) || string.IsNullOrWhiteSpace(str2))
            {
                return 1;
            }
            else
            {
                // Only str2 is trimmed and the match is case-sensitive. ("a", " a ") gives 0, but
                // (" a", "a") gives 1.
                return (str1.Equals(str2.Trim())) ? 0 : 1;
            }
        }

        /// <summary>
        /// Format phone number to US Standard
        /// </summary>
        /// <param name="phoneNumber">Phone number.</param>
        public string FormatPhoneNumber(string phoneNumber)
        {
            if (string.IsNullOrWhiteSpace(phoneNumber))
            {
                return string.Empty;
            }

            // Strings shorter than 10 characters give an empty result. Characters are not checked
            // to be digits.
            if (phoneNumber.Length < 10)
            {
                return string.Empty;
            }

            // "1234567890" becomes "(123) 456-7890". Anything past ten characters stays in the
            // last group: "12345678901" becomes "(123) 456-78901".
            return string.Format("({0}) {1}-{2}", phoneNumber.Substring(0, 3), phoneNumber.Substring(3, 3), phoneNumber.Substring(6));
        }

        /// <summary>
        /// Check if Zallaria client user or not
        /// </summary>
        public bool IsZallariaClientUser()
        {
            try
            {
                // The comparison ignores case. Only this one username returns false.
                return Instance.UserInfo.Username.ToLower() == "sampleuser" ? false : true;
            }
            catch (Exception)
            {
                // Silently returning true in case of exception encountered
                return true;
            }
        }

        /// <summary>
        /// Get employee on selection from Manager Dashboard
        /// </summary>
        public async void GetSelectedEmployee(TimeCardInfo tcInfo)
        {
            // async void: callers cannot await it, and SelectedEmployee changes only after the
            // request completes.
            Guid employeeId = EmployeeGuidHelper.NewGuid(tcInfo.EmployeeUid, Instance.SelectedClient?.ClientId);

            // The fetch is skipped when the same employee is already loaded. The profile id is
            // compared with the GUID's default string form.
            if (SelectedEmployee == null || SelectedEmployee.EmployeeId != string.Format("{0}", employeeId))
            {
                try
                {
                    HttpResponseMessage response = await ServiceFactory.CreateManageEmployeesService().GetManageEmployeeProfileAsync(string.Format("{0}", Instance.SelectedClient?.ClientId), string.Format("{0}", tcInfo.EmployeeUid));

                    // Any non-OK status clears the selection rather than keeping the previous
                    // employee.
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        var jsonResponse = response.Content.ReadAsStringAsync().Result;
                        ManageEmployeeProfileModel employeeProfileModel = JsonConvert.DeserializeObject<ManageEmployeeProfileModel>(jsonResponse);
                        SelectedEmployee = employeeProfileModel;
                    }
                    else
                    {
                        SelectedEmployee = null;
                    }
                }
                catch (AppNetworkError ex)
                {
                    SelectedEmployee = null;
                    Logger.ReportException(ex);
                }
                catch (Exception ex)
                {
                    SelectedEmployee = null;
                    Logger.ReportException(ex);
                }
            }
        }

        /// <summary>
        /// Gets the profile picture name
        /// </summary>
        /// <param name="employeeUid"></param>
        /// <returns></returns>
        public string GetProfilePicture(long employeeUid)
        {
            string profilePicture = null;

            // MyTeam is searched before ManageEmployees. A match in MyTeam wins.
            if (Instance.MyTeam != null)
            {
                profilePicture = Instance.MyTeam.FirstOrDefault(e => e.EmployeeUid == employeeUid)?.ProfilePictureFormatted;
            }

            if (profilePicture == null && Instance.ManageEmployees != null)
            {
                profilePicture = Instance.ManageEmployees.FirstOrDefault(e => e.EmployeeUid == employeeUid)?.ProfilePictureFormatted;
            }

            // Falls back to the placeholder image name when the employee is in neither list or has
            // no picture.
            return profilePicture ?? "profile_placeholder";
        }

        public async Task StartLocationTracking(bool needsLocationTracking)
        {
            // Only starts tracking. Passing false never stops an active tracker.
            if (needsLocationTracking && !LocationServicesHelper.IsTracking)
            {
                await LocationServicesHelper.ToggleLocationTracking();
            }
        }
    }
}
