/*
 * Builds and maintains the home screen of tiles, one per feature the user's app context enables.
 * Users who are terminated or have pay documents only get a limited view from the view model
 * instead. The constructor builds the layout once and may show password-expiry and
 * push-notification prompts. On each appearance, tiles are refreshed selectively from change flags
 * on Util.Instance, which are cleared once used, and an app-resume subscription is active only
 * while the page is visible. A full refresh runs on pull-to-refresh or on the offline retry
 * dialog, and tiles are found in slTiles by their Feature.
 */
using FFImageLoading.Forms;
using BrideLor.Configuration;
using System;
using System.Linq;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class HomePage : ContentPage
    {
        /// <summary>
        /// Shared view model and binding context; its ReloadData event drives the full tile
        /// refresh, and it owns the limited-access view data.
        /// </summary>
        HomeViewModel _homeViewModel;
        /// <summary>
        /// Created when the user is not terminated or PPS but never added to slTiles, so lookups by
        /// feature in slTiles cannot find it; RefreshAllTiles reaches it only through this field.
        /// </summary>
        HomeTile _tasksTile;
        private readonly IActivityIndicator _activityIndicator;
        readonly IToast _toastInterface;

        /// <summary>
        /// passwordExpiring null skips the password prompt; passing isHomePageRefresh as false runs
        /// the push-notification decision, so callers that rebuild the page can avoid re-prompting.
        /// </summary>
        public HomePage(HomeViewModel homeViewModel, PasswordExpiring passwordExpiring = null, bool isHomePageRefresh = true)
        {
            InitializeComponent();
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            _toastInterface = DependencyService.Get<IToast>();
            _homeViewModel = homeViewModel;
            BindingContext = _homeViewModel;
            // BindingContext must already be set here: the iOS title is computed from it and
            // LoadUIControls writes IsLimitedAccessHomeViewVisible on the view model.
            LoadUIControls();

            if (passwordExpiring != null)
            {
                TryShowingPrompts(passwordExpiring);
            }
            if (!isHomePageRefresh)
                ShouldDisplayPushNotificationPrompt();

            _homeViewModel.ReloadData += ReloadData;
        }

        /// <summary>
        /// Handler for the view model's pull-to-refresh event.
        /// </summary>
        void ReloadData(object sender, EventArgs e)
        {
            Logger.TrackEvent("Pull to Refresh on HomePage");            
            RefreshAllTiles();
        }

        /// <summary>
        /// Runs only for remembered users. Non-iOS registers straight away. On iOS, registration
        /// repeats if notifications are already enabled; otherwise, unless the user has changed the
        /// switch, it shows the first prompt or re-prompts someone who declined. Re-prompts are
        /// capped by the counter: declining on day D with count 0 shows the prompt again on or
        /// after D+14 and sets count 1, and once count reaches 2 no more re-prompts appear.
        /// </summary>
        void ShouldDisplayPushNotificationPrompt()
        {
            if (Settings.RememberMe)
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    if (Settings.DeviceNotificationsEnabled)
                    {
                        PushNotificationsHelper.RegisterForPushNotifications();
                        return;
                    }

                    if (!Settings.PushNotificationsSwitchUpdated)
                    {
                        if (Settings.ShouldPromptForPushNotification)
                        {
                            DisplayPushNotificationsPrompt();
                            return;
                        }

                        if (Settings.DontAllowPushNotifications && Settings.PushNotificationsPromptDisplayCount < 2)
                        {
                            var now = DateTime.UtcNow;

                            // Compares calendar dates only, matching the date-only value stored on
                            // decline, so the time of day never shifts the 14-day window.
                            if (now.Date >= Settings.PushNotificationPromptLastCheckedDate.AddDays(14).Date)
                            {
                                DisplayPushNotificationsPrompt();
                                Settings.PushNotificationsPromptDisplayCount++;
                                return;
                            }
                        }
                    }
                }
                else
                {
                    PushNotificationsHelper.RegisterForPushNotifications();
                    return;
                }
            }
        }

        /// <summary>
        /// Answer callback: Got It clears the decline flag and registers; Not Now sets it and
        /// stamps today's UTC date to start the 14-day wait. ShouldPromptForPushNotification is
        /// cleared either way, so the first-prompt path runs at most once.
        /// </summary>
        void DisplayPushNotificationsPrompt()
        {
            AlertsHelper.DisplayQuestion(ResourceHandler.GetPropertyValue("TitlePushPrompt"), ResourceHandler.GetPropertyValue("MessagePushPrompt"),
                ResourceHandler.GetPropertyValue("AlertGotIt"), ResourceHandler.GetPropertyValue("AlertNotNow"), async (yes) =>
                {
                    if (yes)
                    {
                        Settings.DontAllowPushNotifications = false;
                        Logger.TrackEvent("User Clicked Got It for Notification Prompt");
                        await PushNotificationsHelper.RegisterForPushNotifications();
                    }
                    else
                    {
                        Settings.DontAllowPushNotifications = true;
                        Logger.TrackEvent("User Clicked Not Now for Notification Prompt");
                        Settings.PushNotificationPromptLastCheckedDate = DateTime.UtcNow.Date;
                    }
                    Settings.ShouldPromptForPushNotification = false;
                });
        }

        protected override void OnAppearing()
        {
            // Marks the root view as current again; the profile navigation sets it true before
            // pushing.
            AppConstants.SubView = false;
            base.OnAppearing();
            var appContext = Util.Instance.AppContext;

            // Clears any indicator left from earlier navigation; it is shown again only while a
            // deep link is pending.
            _activityIndicator.HideActivityIndicator();
            if (IsDeeplinkNotification())
            {
                _activityIndicator.ShowActivityIndicator();
                // Chat message types. MessageType is cleared before forwarding, so
                // IsDeeplinkNotification returns false on the next appearance and the chat deep
                // link is not handled twice.
                if (Util.Instance.MessageType == "twilio.channel.new_message" || Util.Instance.MessageType == "NEW_MESSAGE" ||
                    Util.Instance.MessageType == "New Chat User Notification")
                {
                    if (appContext.ChatVisible)
                    {
                        Util.Instance.MessageType = null;
                        MessagingCenter.Send<string>("Footer", "DeepLinkChat");
                    }
                }
            }

            // Keeps only HomeTile children, leaving out the spacer BoxView. Limited-access layouts
            // add no HomeTile, so none of the refreshes or the subscription below run for those
            // users.
            var tiles = slTiles.Children.Where(e => e.GetType() == typeof(HomeTile)).ToList();
            if (tiles != null && tiles.Any())
            {
                // Each CheckAndRefresh method refreshes only when its change flag says data moved;
                // Company Learning and Ximble refresh on every appearance without a flag.
                if (appContext.TimeCardTileVisible && appContext.HasPunch)
                    CheckAndRefreshPunchTile();
                if (appContext.ManageTimeOffVisible)
                    CheckAndRefreshManageTimeOffTile();
                if (appContext.TimeOffVisible)
                    CheckAndRefreshTimeOffTile();
                if (appContext.HasTimeSheet)
                    CheckAndRefreshTimeSheetTile();
                if (appContext.ManageTimeCardApprovals)
                    CheckAndRefreshManageTimeCardTile();
                if (appContext.CompanyLearningVisible)
                    RefreshTile(AppConstants.AppFeature.CompanyLearning);
                if (appContext.XimbleVisible)
                    RefreshTile(AppConstants.AppFeature.Ximble);
                if (appContext.MyDocumentsVisible)
                    CheckAndRefreshDocumentTile();
                if (appContext.CompanyNewsVisible)
                    CheckAndRefreshComapnyNewsTile();

                // Paired with the unsubscribe in OnDisappearing, so only the visible home page
                // reacts. The tasks feature is forwarded as a deep link to the alerts view,
                // because RefreshTile would not find that tile in slTiles.
                MessagingCenter.Subscribe<string, AppConstants.AppFeature>("Notification", "AppResumed", (sender, args) =>
                {
                    if (args == AppConstants.AppFeature.TasksAndNotifications)
                    {
                        _activityIndicator.HideActivityIndicator();
                        MessagingCenter.Send<string>("Alerts", "DeepLink");
                    }
                    else RefreshTile(args);
                });
            }

            // Shows the toast once, then clears the flag so later appearances stay quiet.
            if (Util.Instance.PunchSurveySubmitted)
            {
                _toastInterface.ShowToast(ResourceHandler.GetPropertyValue("PunchSurveySubmitted"), true, true);
                Util.Instance.PunchSurveySubmitted = false;
            }

            // Tells listeners on the "Home" channel that home is visible; OnDisappearing sends the
            // matching OffHome.
            MessagingCenter.Send<string>("Home", "OnHome");
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Unsubscribe<string, AppConstants.AppFeature>("Notification", "AppResumed");
            MessagingCenter.Send<string>("Home", "OffHome");
        }

        /// <summary>
        /// Runs once from the constructor. Tile order on screen follows the order of the checks
        /// below. Any exception is reported and leaves the page partly built; AppNetworkError also
        /// shows the network error.
        /// </summary>
        void LoadUIControls()
        {
            try
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    vwHomePage.Title = ToolbarTitleValue.GetNewPageTitle(this.StyleId, BindingContext);
                }

                if (Util.Instance != null && Util.Instance.AccessPermissions != null)
                {
                    // True exactly when the else branch below runs, so only one of the two layouts
                    // is filled.
                    _homeViewModel.IsLimitedAccessHomeViewVisible = Util.Instance.AccessPermissions.IsTerminatedEmployee || Util.Instance.AccessPermissions.HasPayDocumentsOnly;
                    if (!Util.Instance.AccessPermissions.IsTerminatedEmployee && !Util.Instance.AccessPermissions.HasPayDocumentsOnly)
                    {
                        homeLayout.BackgroundColor = AppConstants.ColorGray6;

                        var context = Util.Instance.AppContext;
                        if (context != null && slTiles != null && slTiles.Children != null)
                        {
                            // Kept in the field only, not added to slTiles.
                            if (!context.IsTerminatedOrPPS)
                                _tasksTile = new HomeTile(AppConstants.AppFeature.TasksAndNotifications);
                            if (context.TimeCardTileVisible)
                                slTiles.Children.Add(new HomeTile(AppConstants.AppFeature.TimeCard));
                            if (context.TimeSheetTileVisible)
                                slTiles.Children.Add(new HomeTile(AppConstants.AppFeature.TimeSheet));
                            if (context.ATSVisible)
                                slTiles.Children.Add(new HomeTile(AppConstants.AppFeature.ATS));
                            if (context.ManageEmployeesVisible)
                                slTiles.Children.Add(new HomeTile(AppConstants.AppFeature.ManageEmployees));
                            if (context.ManageTimeCardApprovals)
                                slTiles.Children.Add(new HomeTile(AppConstants.AppFeature.ManageTimeCardApprovals));
                            if (context.ManageTimeOffVisible)
                                slTiles.Children.Add(new HomeTile(AppConstants.AppFeature.ManageTimeOff));
                            if (context.ManageMyTeamVisible)
                                slTiles.Children.Add(new HomeTile(AppConstants.AppFeature.ViewAllPeople));
                            if (context.PayVisible)
                                slTiles.Children.Add(new HomeTile(AppConstants.AppFeature.Pay));
                            if (context.HasPayActiv)
                                slTiles.Children.Add(new HomeTile(AppConstants.AppFeature.PayActiv));
                            if (context.RecognitionVisible)
                                slTiles.Children.Add(new HomeTile(AppConstants.AppFeature.Recognition));
                            if (context.CalendarVisible)
                                slTiles.Children.Add(new HomeTile(AppConstants.AppFeature.Calendar));
                            if (context.XimbleVisible)
                                slTiles.Children.Add(new HomeTile(AppConstants.AppFeature.Ximble));
                            if (context.TimeOffVisible)
                                slTiles.Children.Add(new HomeTile(AppConstants.AppFeature.TimeOff));
                            if (context.CompanyDirectoryVisible)
                                slTiles.Children.Add(new HomeTile(AppConstants.AppFeature.CompanyDirectory));
                            if (context.MyDocumentsVisible)
                                slTiles.Children.Add(new HomeTile(AppConstants.AppFeature.MyDocuments));
                            if (context.BswiftVisible)
                                slTiles.Children.Add(new HomeTile(AppConstants.AppFeature.Bswift));
                            if (context.BenefitsVisible)
                                slTiles.Children.Add(new HomeTile(AppConstants.AppFeature.Benefits));
                            if (context.CompanyLearningVisible)
                                slTiles.Children.Add(new HomeTile(AppConstants.AppFeature.CompanyLearning));
                            if (context.CompanyNewsVisible)
                                slTiles.Children.Add(new HomeTile(AppConstants.AppFeature.CompanyNews));

                            // Bottom padding of 100 units. It is a BoxView, so every exact-type
                            // HomeTile filter skips it.
                            slTiles.Children.Add(new BoxView { HeightRequest = 100, BackgroundColor = Color.Transparent });
                        }
                    }
                    else
                    {
                        homeLayout.BackgroundColor = AppConstants.ColorWhite;
                        _homeViewModel?.LoadLimitedAccessHomePage();
                        if (slLimitedAccessView?.Children != null)
                        {
                            slLimitedAccessView.Children.Add(new BoxView { HeightRequest = 100, BackgroundColor = Color.Transparent });
                        }
                    }

                    // If the network is down at build time, offers a retry that runs
                    // RefreshAllTiles.
                    DisplayNetworkErrorWithRetryAsync();

                    if (Util.Instance.AccessPermissions.IsTerminatedEmployee)
                    {
                        Logger.TrackEvent("Is Terminated Employee");
                    }

                    if (Util.Instance.AccessPermissions.HasPayDocumentsOnly)
                    {
                        Logger.TrackEvent("Is Paystub only user");
                    }

                    // One recognizer is attached to both the greeting and its parent.
                    // DisplayNetworkError runs first, then navigation to the profile happens only
                    // if the network is reachable and the user may view the profile.
                    var tapGestureRecognizer = new TapGestureRecognizer();
                    tapGestureRecognizer.NumberOfTapsRequired = 1;
                    tapGestureRecognizer.Tapped += async (sender, e) =>
                    {
                        if (Util.Instance.HasValidSession(false))
                        {
                            BrideLorMainApp.DisplayNetworkError();
                            if (BrideLorMainApp.IsNetworkReachable && Util.Instance.AccessPermissions.HasViewEmployeeProfile)
                            {
                                Logger.TrackEvent("User Viewed Own Profile");
                                AppConstants.SubView = true;
                                await Navigation.PushAsync(new MyProfileView(), false);
                            }
                        }
                    };

                    slUserGreeting.GestureRecognizers.Add(tapGestureRecognizer);
                    slUserGreetingParent.GestureRecognizers.Add(tapGestureRecognizer);
                }
            }
            catch (AppNetworkError appNetworkError)
            {
                Logger.ReportException(appNetworkError);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception exception)
            {
                Logger.ReportException(exception);
            }
        }

        /// <summary>
        /// Synchronous despite its name. The dialog receives resource keys rather than resolved
        /// text. Retry calls RefreshAllTiles, which ends by calling this method again, so while
        /// still offline each retry brings the dialog back.
        /// </summary>
        void DisplayNetworkErrorWithRetryAsync()
        {
            if (!BrideLorMainApp.IsNetworkReachable)
            {
                AlertsHelper.DisplayQuestionWithDictionaryData(
                    "ConnectionErrorTitle",
                    "NoConnectionMessage",
                    "AlertRetry",
                    "lblCancel",
                    (retry) =>
                    {
                        if (retry)
                        {
                            RefreshAllTiles();
                        }
                    });
            }
        }

        /// <summary>
        /// Full-access users get each visible tile refreshed; limited-access users get the view
        /// model reloaded. Both paths end with the offline check.
        /// </summary>
        void RefreshAllTiles()
        {
            if (!Util.Instance.AccessPermissions.IsTerminatedEmployee && !Util.Instance.AccessPermissions.HasPayDocumentsOnly)
            {
                var appContext = Util.Instance.AppContext;
                // Exact type filtering makes the (HomeTile) casts below valid, and the ?. skips a
                // feature whose tile is absent.
                var tiles = slTiles.Children.Where(e => e.GetType() == typeof(HomeTile)).ToList();

                // The tasks tile is refreshed through its field because it is not among slTiles'
                // children.
                if (!appContext.IsTerminatedOrPPS)
                    _tasksTile?.Refresh(AppConstants.AppFeature.TasksAndNotifications);
                if (appContext.TimeCardTileVisible)
                    (tiles.FirstOrDefault(e => ((HomeTile)e).Feature == AppConstants.AppFeature.TimeCard) as HomeTile)?.Refresh(AppConstants.AppFeature.TimeCard);
                if (appContext.ManageEmployeesVisible)
                    (tiles.FirstOrDefault(e => ((HomeTile)e).Feature == AppConstants.AppFeature.ManageEmployees) as HomeTile)?.Refresh(AppConstants.AppFeature.ManageEmployees);
                if (appContext.ManageTimeOffVisible)
                    (tiles.FirstOrDefault(e => ((HomeTile)e).Feature == AppConstants.AppFeature.ManageTimeOff) as HomeTile)?.Refresh(AppConstants.AppFeature.ManageTimeOff);
                if (appContext.ManageTimeCardApprovals)
                    (tiles.FirstOrDefault(e => ((HomeTile)e).Feature == AppConstants.AppFeature.ManageTimeCardApprovals) as HomeTile)?.Refresh(AppConstants.AppFeature.ManageTimeCardApprovals);
                if (appContext.PayVisible)
                    (tiles.FirstOrDefault(e => ((HomeTile)e).Feature == AppConstants.AppFeature.Pay) as HomeTile)?.Refresh(AppConstants.AppFeature.Pay);
                if (appContext.RecognitionVisible)
                    (tiles.FirstOrDefault(e => ((HomeTile)e).Feature == AppConstants.AppFeature.Recognition) as HomeTile)?.Refresh(AppConstants.AppFeature.Recognition);
                if (appContext.CalendarVisible)
                    (tiles.FirstOrDefault(e => ((HomeTile)e).Feature == AppConstants.AppFeature.Calendar) as HomeTile)?.Refresh(AppConstants.AppFeature.Calendar);
                if (appContext.XimbleVisible)
                    (tiles.FirstOrDefault(e => ((HomeTile)e).Feature == AppConstants.AppFeature.Ximble) as HomeTile)?.Refresh(AppConstants.AppFeature.Ximble);
                if (appContext.TimeOffVisible)
                    (tiles.FirstOrDefault(e => ((HomeTile)e).Feature == AppConstants.AppFeature.TimeOff) as HomeTile)?.Refresh(AppConstants.AppFeature.TimeOff);
                if (appContext.CompanyDirectoryVisible)
                    (tiles.FirstOrDefault(e => ((HomeTile)e).Feature == AppConstants.AppFeature.CompanyDirectory) as HomeTile)?.Refresh(AppConstants.AppFeature.CompanyDirectory);
                if (appContext.MyDocumentsVisible)
                    (tiles.FirstOrDefault(e => ((HomeTile)e).Feature == AppConstants.AppFeature.MyDocuments) as HomeTile)?.Refresh(AppConstants.AppFeature.MyDocuments);
                if (appContext.BswiftVisible)
                    (tiles.FirstOrDefault(e => ((HomeTile)e).Feature == AppConstants.AppFeature.Bswift) as HomeTile)?.Refresh(AppConstants.AppFeature.Bswift);
                if (appContext.BenefitsVisible)
                    (tiles.FirstOrDefault(e => ((HomeTile)e).Feature == AppConstants.AppFeature.Benefits) as HomeTile)?.Refresh(AppConstants.AppFeature.Benefits);
                if (appContext.CompanyLearningVisible)
                    (tiles.FirstOrDefault(e => ((HomeTile)e).Feature == AppConstants.AppFeature.CompanyLearning) as HomeTile)?.Refresh(AppConstants.AppFeature.CompanyLearning);
                if (appContext.CompanyNewsVisible)
                    (tiles.FirstOrDefault(e => ((HomeTile)e).Feature == AppConstants.AppFeature.CompanyNews) as HomeTile)?.Refresh(AppConstants.AppFeature.CompanyNews);
                if (appContext.ATSVisible)
                    (tiles.FirstOrDefault(e => ((HomeTile)e).Feature == AppConstants.AppFeature.ATS) as HomeTile)?.Refresh(AppConstants.AppFeature.ATS);

            }
            else
            {
                // Limited-access users have no tiles; their data comes from the view model.
                _homeViewModel.LoadLimitedAccessHomePage();
            }
            DisplayNetworkErrorWithRetryAsync();
        }

        /// <summary>
        /// The new tile goes at insertAtIndex + 1 among all children, spacer included; for example,
        /// 0 places it second. When disabling, the first tile with that feature is removed.
        /// </summary>
        void AddOrRemoveTile(AppConstants.AppFeature feature, bool isfeatureEnabled, int insertAtIndex = 0)
        {
            var tiles = slTiles.Children.Where(e => e.GetType() == typeof(HomeTile)).ToList();

            if (isfeatureEnabled)
                slTiles.Children.Insert(insertAtIndex + 1, new HomeTile(feature));
            else
            {
                var tileToRemove = tiles.FirstOrDefault(e => ((HomeTile)e).Feature == feature);

                slTiles.Children.Remove(tileToRemove);
            }
        }

        /// <summary>
        /// Both punches must exist. The tile refreshes when either is an Auto punch or their times
        /// differ, meaning the home screen shows a stale punch.
        /// </summary>
        void CheckAndRefreshPunchTile()
        {
            if (Util.Instance.LastPunch == null || Util.Instance.LastPunchOnHome == null)
                return;

            if (Util.Instance.LastPunch.Status == "Auto" ||
                Util.Instance.LastPunchOnHome.Status == "Auto" ||
                Util.Instance.LastPunch.DateTime != Util.Instance.LastPunchOnHome.DateTime)
            {
                RefreshTile(AppConstants.AppFeature.TimeCard);
            }
        }

        /// <summary>
        /// Leaves TimeOffRequestsUpdated set, so the tile refreshes on every appearance while the
        /// flag stays true.
        /// </summary>
        void CheckAndRefreshManageTimeOffTile()
        {
            if (Util.Instance.TimeOffRequestsUpdated)
                RefreshTile(AppConstants.AppFeature.ManageTimeOff);
        }

        /// <summary>
        /// Consume-once: refresh, then clear the flag so the next appearance skips it.
        /// </summary>
        void CheckAndRefreshTimeOffTile()
        {
            if (Util.Instance.RefreshNewTimeOffTile == false)
                return;

            RefreshTile(AppConstants.AppFeature.TimeOff);
            Util.Instance.RefreshNewTimeOffTile = false;
        }
        /// <summary>
        /// Same consume-once pattern for the documents tile.
        /// </summary>
        void CheckAndRefreshDocumentTile()
        {
            if (Util.Instance.RefreshDocumentTile == false)
            {
                return;
            }

            RefreshTile(AppConstants.AppFeature.MyDocuments);
            Util.Instance.RefreshDocumentTile = false;
        }

        /// <summary>
        /// A single refresh clears five related manager time-card flags at once.
        /// </summary>
        void CheckAndRefreshManageTimeCardTile()
        {
            if (!Util.Instance.UpdateTimeCardExceptionCounts)
            {
                return;
            }

            RefreshTile(AppConstants.AppFeature.ManageTimeCardApprovals);
            Util.Instance.UpdateTimeCardExceptionCounts = false;
            Util.Instance.UpdateTimeCardsList = false;
            Util.Instance.RefreshManagerTimeCard = false;
            Util.Instance.RefreshManageEmployeeDailyDetailsView = false;
            Util.Instance.RefreshManageEmployeePayPeriodView = false;

        }

        /// <summary>
        /// Refreshes on the time-sheet flag or on the same punch-change test
        /// CheckAndRefreshPunchTile uses. For example, an Auto last punch with the time-card tile
        /// and punching enabled refreshes both tiles on one appearance.
        /// </summary>
        void CheckAndRefreshTimeSheetTile()
        {
            if (Util.Instance.TimeSheetUpdated || (Util.Instance.AppContext.TimeCardTileVisible && Util.Instance.AppContext.HasPunch && Util.Instance.LastPunch != null && Util.Instance.LastPunchOnHome != null &&
            (Util.Instance.LastPunch.Status == "Auto" || Util.Instance.LastPunchOnHome.Status == "Auto" ||
                Util.Instance.LastPunch.DateTime != Util.Instance.LastPunchOnHome.DateTime)))
            {
                RefreshTile(AppConstants.AppFeature.TimeSheet);
                // Reset after refreshing: the time sheet pages set it when hours change.
                Util.Instance.TimeSheetUpdated = false;
            }
        }

        /// <summary>
        /// Consume-once refresh for the company news tile.
        /// </summary>
        void CheckAndRefreshComapnyNewsTile()
        {
            if (Util.Instance.RefreshCompanyNewsTile == false)
            {
                return;
            }

            RefreshTile(AppConstants.AppFeature.CompanyNews);
            Util.Instance.RefreshCompanyNewsTile = false;
        }

        /// <summary>
        /// Does nothing if no tile in slTiles has the feature, including the tasks tile, which is
        /// held only in a field.
        /// </summary>
        void RefreshTile(AppConstants.AppFeature feature)
        {
            var tile = (slTiles.Children.Where(e => e.GetType() == typeof(HomeTile)).ToList()?
                .FirstOrDefault(e => ((HomeTile)e).Feature == feature) as HomeTile);
            tile?.Refresh(feature);
        }

        /// <summary>
        /// Shows the prompt only when ShouldPrompt is set. The check date is stamped right after
        /// the dialog is requested, whatever the user answers.
        /// </summary>
        void TryShowingPrompts(PasswordExpiring passwordIsExpiring)
        {
            if (passwordIsExpiring != null && passwordIsExpiring.ShouldPrompt)
            {
                var title = ResourceHandler.GetControlValue("AlertTitle");
                var okButtonText = ResourceHandler.GetControlValue("AlertYes");
                var cancelButtonText = ResourceHandler.GetControlValue("AlertNo");

                AlertsHelper.DisplayQuestion(title, passwordIsExpiring.ToString(), okButtonText, cancelButtonText, async (yes) =>
                {
                    if (yes)
                    {
                        Logger.TrackEvent("Password About to Expire User Clicked Changed Password");

                        string returnUrl = ResourceHandler.GetControlValue("ChangePasswordSuccess");
                        // Picks the internal or external web base, appends the change-password
                        // path, and URL-encodes the success text so it survives as a query value
                        // inside returnUrl.
                        var url = ((Util.Instance.IsInternalUser) ? AppConfiguration.Instance.InternalWebUrl : AppConfiguration.Instance.WebUrl) + "/Accounts/MyAccount/ChangePassword?mobile=true&returnUrl=/Accounts/MyAccount/success?text=" + System.Net.WebUtility.UrlEncode(returnUrl);
                        // Swaps one host fragment for another in the built URL; other hosts pass
                        // through unchanged.
                        url = url.Replace("dev-web.example", "proxy-site.example");
                        // The decrypted access token goes in a Bearer header so the web view opens
                        // the page already signed in.
                        var token = Util.Instance.DecryptToken(Util.Instance.AuthResult.Access_Token.AccessToken);
                        var headers = new System.Collections.Generic.Dictionary<string, string>()
                        {
                            {"Authorization", string.Format("Bearer {0}", token)}
                        };
                        var page = new WebViewPage(url, headers);
                        await Navigation.PushAsync(page, false);
                    }
                });

                Settings.PasswordIsExpiringLastCheckedDate = System.DateTime.UtcNow.Date;
            }
        }

        /// <summary>
        /// True only if a message type is pending and its feature is visible to this user; features
        /// not in the switch return false.
        /// </summary>
        bool IsDeeplinkNotification()
        {
            if (Util.Instance.MessageType == null)
                return false;

            var feature = PushNotificationsHelper.GetNotificationFeature();

            var appContext = Util.Instance.AppContext;

            switch (feature)
            {
                case AppConstants.AppFeature.CompanyNews:
                    return appContext.CompanyNewsVisible;
                case AppConstants.AppFeature.ManageTimeOff:
                    return appContext.ManageTimeOffVisible;
                case AppConstants.AppFeature.TimeOff:
                    return appContext.TimeOffVisible;
                case AppConstants.AppFeature.Pay:
                    return appContext.PayVisible;
                case AppConstants.AppFeature.TasksAndNotifications:
                    return !appContext.IsTerminatedOrPPS;
                case AppConstants.AppFeature.Chat:
                    return appContext.ChatVisible;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Same session, network and permission checks as the recognizer added in LoadUIControls,
        /// ending in a push of the profile view.
        /// </summary>
        async void OnUserGreetingTapped(object sender, EventArgs e)
        {
            if (Util.Instance.HasValidSession(false))
            {
                BrideLorMainApp.DisplayNetworkError();
                if (BrideLorMainApp.IsNetworkReachable && Util.Instance.AccessPermissions.HasViewEmployeeProfile)
                {
                    Logger.TrackEvent("User Viewed Own Profile");
                    AppConstants.SubView = true;
                    await Navigation.PushAsync(new MyProfileView(), false);
                }
            }
        }
    }
}
