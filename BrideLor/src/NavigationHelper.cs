/*
 * Drives navigation after sign-in. ActiveClientPermissions stores the new tokens and turns the
 * authentication result into a LoginResult. LoadMainPage reads Util.Instance.AccessPermissions and
 * picks one of four routes: the no-access page, one of two biometric pages, or building the app
 * context and loading home. After home loads, the rating prompt may appear. Its answers come back
 * through HandleUserOption, which opens further dialogs or the feedback page. SetNavigationPage
 * maps a page name to a new CustomNavigationPage built from the view models in
 * Util.Instance.AppContext, and returns null when that context or a needed view model is absent.
 */
using System;
using Xamarin.Forms;
using Splat;
using System.Linq;
using System.Threading.Tasks;
using BrideLor.Helpers;
using BrideLor.Authentication;

namespace BrideLor
{
    public static class NavigationHelper
    {
        /// <summary>
        /// Resolved once, when the class is first used, and shared by the methods here to hide the
        /// spinner after a page is set.
        /// </summary>
        private static readonly IActivityIndicator _activityIndicator = DependencyService.Get<IActivityIndicator>();

        public static async Task<LoginResult> ActiveClientPermissions(AuthResult auth)
        {
            // The expiry string is parsed with DateTimeHelper.EngCulture, so its format does not
            // depend on the device locale.
            var expires = new DateTimeOffset(Convert.ToDateTime(auth.Access_Token.Expires, DateTimeHelper.EngCulture));
            var credentials = new AccessCredentials(auth.Access_Token.AccessToken, auth.Access_Token.RefreshToken, expires);
            // Tokens go to the credentials maintainer before the privilege check, so they are
            // updated even when the result below reports failure.
            Locator.Current.GetService<AccessCredentialsMaintainer>().UpdateCredentials(credentials);

            // A null or empty privilege list yields an unsuccessful result that carries no clients
            // or permissions.
            if (auth.ClientPrivileges == null || !auth.ClientPrivileges.Any())
            {
                return new LoginResult { Success = false };
            }

            // Only the first privilege entry supplies the permissions and the selected client,
            // while all active clients are copied into a list.
            return new LoginResult { Success = true, Clients = auth.ActiveClients.ToList<ActiveClient>(), AccessPermissions = auth.ClientPrivileges[0].AuthorizedAccess, SelectedClient = auth.ClientPrivileges[0].Client, PasswordIsExpiring = new PasswordExpiring(auth) };
        }

        public static async Task LoadMainPage(PasswordExpiring passwordIsExpiring = null, bool clientChanged = false)
        {
            // When no permissions are set the method does nothing: the page does not change and
            // the spinner is not hidden.
            var access = Util.Instance.AccessPermissions;
            if (access != null)
            {
                // A user counts as valid when any one of these eight flags is set. HasViewTimeCard
                // alone does not make a user valid, though for a valid user it does start location
                // tracking below.
                bool isValidUser = access.HasPunchPerform || access.HasTimeOffBalance || access.HasTimeOffPerformBalance || access.HasTimeOffTODBalance || access.HasViewTimeOffAccruals || access.HasPay || access.IsTerminatedEmployee || access.HasPayDocumentsOnly;

                if (isValidUser)
                {
                    if (access.HasPunchPerform || access.HasViewTimeCard)
                    {
                        await Util.Instance.StartLocationTracking(true);
                    }
                }

                // Exactly one of the four branches runs. The first three set the main page and
                // hide the spinner here, while the last hands off to the app context and LoadHome
                // without hiding the spinner itself.
                if (!isValidUser)
                {
                    //No Access //Done, no validations/popups needed
                    var noAccessPage = new CustomNavigationPage(new NoAccessView(false), true);
                    // Biometric sign-in is switched off when a remembered user turns out to have
                    // no access.
                    if (Settings.RememberMe && Settings.BiometricAuthenticationEnabled)
                    {
                        Settings.BiometricAuthenticationEnabled = false;
                    }
                    Xamarin.Forms.Application.Current.MainPage = noAccessPage;
                    _activityIndicator.HideActivityIndicator();
                }
                else if (Util.Instance.IsBiometryConfiguredOnDevice
                        && !Settings.BiometricAuthenticationEnabled
                        && !Settings.DisplayedTouchIDView
                        && !Settings.IsSSOEnabled)
                {
                    // Taken when the device has biometry, the user has neither enabled it nor seen
                    // this page, and SSO is off. The password-expiry info is passed on to the
                    // view.
                    Xamarin.Forms.Application.Current.MainPage = new CustomNavigationPage(new TouchIdView(passwordIsExpiring), true);
                    _activityIndicator.HideActivityIndicator();
                }
                else if (Util.Instance.IsBiometryConfiguredOnDevice
                        && Util.Instance.UsernameChanged
                        && Settings.BiometricAuthenticationEnabled
                        && Settings.RememberMe)
                {
                    // Taken when UsernameChanged is set while biometric sign-in is enabled and
                    // RememberMe is on. The view is shown again without password-expiry info.
                    Xamarin.Forms.Application.Current.MainPage = new CustomNavigationPage(new TouchIdView(null), true);
                    _activityIndicator.HideActivityIndicator();
                }
                else
                {
                    // A fresh AppContext replaces any earlier one, so the page factories in
                    // SetNavigationPage see only content loaded by this call, and only after
                    // InitializeContent completes.
                    Util.Instance.AppContext = new AppContext();
                    await Util.Instance.AppContext.InitializeContent();
                    // A token refresh refused meanwhile has ended the session and queued the sign-in page.
                    if (!Util.Instance.ValidSession)
                        return;

                    // Home loads only if the session is still valid after content initialization.
                    Util.Instance.LoadHome(passwordIsExpiring, false, true);

                    // Cleared after home loads, so a later call to LoadMainPage does not take the
                    // UsernameChanged biometric branch again.
                    Util.Instance.UsernameChanged = false;
                    TryShowingPrompts(passwordIsExpiring);
                }
            }
        }

        private static void TryShowingPrompts(PasswordExpiring passwordIsExpiring)
        {
            // The prompt runs only when the DisplayRatingPrompt device setting parses as true. A
            // missing or malformed value counts as off.
            bool displayRating = false;
            if (Boolean.TryParse(ResourceHandler.GetDeviceSettingValue("DisplayRatingPrompt"), out displayRating) && displayRating)
            {
                BrideLorHelper.Instance.ConfigureRatingPromptParams();
                // The prompt appears once the login count exceeds the configured number of uses.
                // For example, with UsesUntilRatingPrompt set to 5, LoginCount must be at least 6.
                if (Settings.LoginCount >= Convert.ToInt64(ResourceHandler.GetDeviceSettingValue("UsesUntilRatingPrompt")) + 1)
                {
                    // The answer callback calls HandleUserOption without awaiting it, so this
                    // method returns as soon as the dialog is shown.
                    AlertsHelper.DisplayChoice(ResourceHandler.GetControlValue("lblRatingPrompt"), ResourceHandler.GetControlValue("lblClose"), new string[] { ResourceHandler.GetControlValue("lblLoveIt"), ResourceHandler.GetControlValue("lblNotReally") }, (obj) => {
                        HandleUserOption(obj);
                    });
                    // The count is reset right after the dialog is shown, before any answer
                    // arrives, so it happens whatever the user picks.
                    Settings.LoginCount = -1;
                }
            }
        }

        /// <summary>
        /// Walks the rating dialog tree by comparing the chosen text, ignoring case, with localized
        /// labels. Love it leads to an offer to rate the app, and Not really leads to an offer to
        /// give feedback. Accepting the first opens the platform rating screen, and accepting the
        /// second opens the feedback page. Null, blank, No thanks or any other text does nothing.
        /// </summary>
        public static async Task HandleUserOption(string option)
        {
            if (!string.IsNullOrWhiteSpace(option))
            {
                if (string.Compare(option, ResourceHandler.GetControlValue("lblLoveIt"), true) == 0)
                {
                    Logger.TrackEvent("User clicked Love it!");
                    // Each follow-up dialog sends its own answer back into this method, which is
                    // how the dialogs chain together.
                    AlertsHelper.DisplayChoice(ResourceHandler.GetControlValue("lblRating"), null, new string[] { ResourceHandler.GetControlValue("lblLoveItSure"), ResourceHandler.GetControlValue("lblNoThanks") }, (obj) =>
                    {
                        HandleUserOption(obj);
                    });
                    return;
                }
                else if (string.Compare(option, ResourceHandler.GetControlValue("lblNotReally"), true) == 0)
                {
                    Logger.TrackEvent("User clicked Not Really...");
                    AlertsHelper.DisplayChoice(ResourceHandler.GetControlValue("Feedback"), null, new string[] { ResourceHandler.GetControlValue("FeedbackSure"), ResourceHandler.GetControlValue("lblNoThanks") }, (obj) =>
                    {
                        HandleUserOption(obj);
                    });
                    return;
                }
                else if (string.Compare(option, ResourceHandler.GetControlValue("lblLoveItSure"), true) == 0)
                {
                    DependencyService.Get<IRateThisApp>().ShowRateThisApp();
                    return;
                }
                else if (string.Compare(option, ResourceHandler.GetControlValue("FeedbackSure"), true) == 0)
                {
                    // SetNavigationPage returns null when no AppContext exists, and in that case
                    // nothing is shown.
                    var feedbackPage = await SetNavigationPage("Feedback");
                    if (feedbackPage != null)
                    {
                        // On iOS the feedback page replaces the whole main page. On other
                        // platforms only the detail of a MasterDetailPage is swapped, and any
                        // other kind of main page is left alone.
                        if (Device.RuntimePlatform == Device.iOS)
                        {
                            BrideLorMainApp.Instance.MainPage = feedbackPage;
                        }
                        else if (Xamarin.Forms.Application.Current.MainPage is MasterDetailPage)
                        {
                            (Xamarin.Forms.Application.Current.MainPage as MasterDetailPage).Detail = feedbackPage;
                        }
                    }
                    return;
                }

            }
        }

        /// <summary>
        /// Builds a new page for the given name on each call. Unknown names, a null AppContext, or
        /// a missing view model (for the pages that check one) give null, which callers must
        /// handle. PageName and ViewName are set case by case, and some cases leave them unset.
        /// </summary>
        public static async Task<CustomNavigationPage> SetNavigationPage(string pageName)
        {
            CustomNavigationPage _detailPage;

            var homeContext = Util.Instance.AppContext;
            if (homeContext == null)
            {
                return null;
            }

            switch (pageName)
            {
                case "Home":
                    // A cached home page context is reused when present. It is wrapped without the
                    // extra constructor flag and without a PageName.
                    if (Util.Instance.HomePageContext != null)
                    {
                        return new CustomNavigationPage(Util.Instance.HomePageContext);
                    }
                    _detailPage = new CustomNavigationPage(new HomePage(Util.Instance.AppContext.HomeContext.HomeViewModel), true);
                    _detailPage.PageName = "HomePage";
                    return _detailPage;
                case "Settings":
                    _detailPage = new CustomNavigationPage(new SettingsView());
                    _detailPage.PageName = "Settings";
                    _detailPage.ViewName = "Settings";
                    return _detailPage;
                case "TimeCard":
                    // When punching is enabled, a missing punch clock view model returns null,
                    // even if a time card view could be shown.
                    if (homeContext.HasPunch)
                    {
                        if (homeContext.PunchclockContext?.PunchClockViewModel == null)
                        {
                            return null;
                        }
                    }
                    // Time card access takes precedence over punching: the punch clock view is
                    // used only when HasTimeCard is false. Neither branch sets a PageName or
                    // ViewName.
                    if (homeContext.HasTimeCard)
                    {
                        _detailPage = new CustomNavigationPage(new TimeCardSummaryView());
                    }
                    else
                    {
                        _detailPage = new CustomNavigationPage(new PunchclockView(homeContext.PunchclockContext.PunchClockViewModel));
                    }
                    return _detailPage;
                case "TimeSheet":
                    if (homeContext.TimeSheetContext?.TimeSheetSummaryViewModel == null)
                    {
                        return null;
                    }

                    _detailPage = new CustomNavigationPage(new TimeSheetSummaryView(homeContext.TimeSheetContext.TimeSheetSummaryViewModel));
                    _detailPage.PageName = "TimeSheet";
                    _detailPage.ViewName = ResourceHandler.GetPropertyValue("TimeSheetMenu");
                    return _detailPage;
                case "Pay":
                    if (homeContext.PayContext?.PayViewModelContext == null)
                    {
                        return null;
                    }
                    _detailPage = new CustomNavigationPage(new PayView(homeContext.PayContext.PayViewModelContext));
                    _detailPage.PageName = "Pay";
                    _detailPage.ViewName = ResourceHandler.GetPropertyValue("tbPaycheck");
                    return _detailPage;
                case "Recognition":
                    // Unlike most cases, Recognitions is passed as it is, with no null check and
                    // no empty fallback.
                    _detailPage = new CustomNavigationPage(new RecognitionsListView(homeContext.RecognitionContext.Recognitions));
                    _detailPage.PageName = "Recognition";
                    _detailPage.ViewName = ResourceHandler.GetPropertyValue("lblRecognition");
                    return _detailPage;
                case "TimeOff":
                    if (homeContext.TimeOffContext?.TimeOffViewModel == null)
                    {
                        return null;
                    }
                    // TOD time off gets the view that uses the view model. Otherwise
                    // NewTimeOffView is built with no arguments, even though the view model was
                    // still required above.
                    if (Util.Instance.AppContext.HasTODTimeOff)
                    {
                        _detailPage = new CustomNavigationPage(new TimeOffView(homeContext.TimeOffContext.TimeOffViewModel));
                    }
                    else
                    {
                        _detailPage = new CustomNavigationPage(new NewTimeOffView());
                    }
                    _detailPage.PageName = "TimeOff";
                    _detailPage.ViewName = ResourceHandler.GetPropertyValue("tbTimeOff");
                    return _detailPage;
                case "CompanyDirectory":
                    if (homeContext.CompanyDirectoryContext?.CompanyDirectoryViewModel == null)
                    {
                        return null;
                    }
                    _detailPage = new CustomNavigationPage(new CompanyDirectoryView(homeContext.CompanyDirectoryContext.CompanyDirectoryViewModel));
                    _detailPage.PageName = "CompanyDirectory";
                    _detailPage.ViewName = ResourceHandler.GetPropertyValue("DirectoryMenu");
                    return _detailPage;
                case "MyDocuments":
                    // A null document list is replaced with an empty one, so the view always
                    // receives a list.
                    _detailPage = new CustomNavigationPage(new MyDocumentsListView(homeContext.MyDocumentsContext.MyDocumentsList != null ? homeContext.MyDocumentsContext.MyDocumentsList : new System.Collections.Generic.List<Document>()));
                    _detailPage.PageName = "MyDocuments";
                    _detailPage.ViewName = ResourceHandler.GetPropertyValue("MyDocuments");
                    return _detailPage;
                case "Calendar":
                    // This check reads Util.Instance.AppContext directly. It is the same object as
                    // homeContext, since no await occurs between the two reads.
                    if (Util.Instance.AppContext.CalendarContext?.CalendarViewModel == null)
                    {
                        return null;
                    }

                    _detailPage = new CustomNavigationPage(new CalendarView(homeContext.CalendarContext.CalendarViewModel));
                    _detailPage.PageName = "Calendar";
                    // The calendar title comes from GetControlValue rather than GetPropertyValue,
                    // unlike the neighbouring cases.
                    _detailPage.ViewName = ResourceHandler.GetControlValue("CalendarMenu");
                    return _detailPage;
                case "Benefits":
                    _detailPage = new CustomNavigationPage(new BenefitsView());
                    _detailPage.PageName = "Benefits";
                    _detailPage.ViewName = ResourceHandler.GetPropertyValue("BenefitsMenu");
                    return _detailPage;
                case "Alerts":
                    if (homeContext.TaskAndNotificationsContext?.TaskAndNotificationsViewModel == null)
                    {
                        return null;
                    }
                    _detailPage = new CustomNavigationPage(new TasksAndNotificationsView(homeContext.TaskAndNotificationsContext.TaskAndNotificationsViewModel));
                    _detailPage.PageName = "Alerts";
                    _detailPage.ViewName = ResourceHandler.GetPropertyValue("AlertsMenu");
                    return _detailPage;
                case "ManageEmployees":
                    // The manager switcher starts on all people only when the user can manage
                    // employees but not their own team. Every other combination starts on my team.
                    _detailPage = new CustomNavigationPage(new BrideLor.Views.ManagerDashboard.ManageEmployeesSwitcherView((!Util.Instance.AppContext.ManageMyTeamVisible && Util.Instance.AppContext.ManageEmployeesVisible) ? BrideLor.ViewModels.ManagerDashboard.CurrentlyViewing.AllPeople : BrideLor.ViewModels.ManagerDashboard.CurrentlyViewing.MyTeam));
                    _detailPage.PageName = "ManageEmployees";
                    _detailPage.ViewName = ResourceHandler.GetPropertyValue("ManageEmployees");
                    return _detailPage;
                case "ManageTimeOff":
                    // Time-off management reuses the same switcher and the ManageEmployees
                    // PageName, so the two pages cannot be told apart by PageName.
                    _detailPage = new CustomNavigationPage(new BrideLor.Views.ManagerDashboard.ManageEmployeesSwitcherView(BrideLor.ViewModels.ManagerDashboard.CurrentlyViewing.ManageTimeOff, true));
                    _detailPage.PageName = "ManageEmployees";
                    _detailPage.ViewName = ResourceHandler.GetPropertyValue("ManageEmployees");
                    return _detailPage;
                case "Feedback":
                    _detailPage = new CustomNavigationPage(new FeedbackView());
                    _detailPage.PageName = "Feedback";
                    _detailPage.ViewName = ResourceHandler.GetPropertyValue("Feedback");
                    return _detailPage;
                case "Menu":
                    _detailPage = new CustomNavigationPage(new iOSNavigationListView());
                    _detailPage.PageName = "Menu";
                    return _detailPage;
                case "CompanyNews":
                    // As with documents, a null article list becomes an empty list.
                    _detailPage = new CustomNavigationPage(new ArticlesListView(homeContext.CompanyNewsContext.ArticleList != null ? homeContext.CompanyNewsContext.ArticleList : new System.Collections.Generic.List<Models.CompanyNews.Article>()));
                    _detailPage.PageName = "CompanyNews";
                    _detailPage.ViewName = ResourceHandler.GetPropertyValue("CompanyNews");
                    return _detailPage;
                case "Chat":
                    _detailPage = new CustomNavigationPage(new ChatListView());
                    _detailPage.PageName = "Chat";
                    _detailPage.ViewName = ResourceHandler.GetPropertyValue("lblChat");
                    return _detailPage;
                case "AboutApp":
                    _detailPage = new CustomNavigationPage(new AboutAppView());
                    _detailPage.PageName = "AboutApp";
                    _detailPage.ViewName = "AboutApp";
                    return _detailPage;
                // Any name not listed above returns null.
                default: return null;
                    
            }
        }
    }
}
