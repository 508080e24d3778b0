/*
 * Application root that sets up shared services, picks the UI language, tracks network
 * reachability and decides which top-level page is shown. The constructor registers the credential
 * maintainer and an authenticated HttpClient with Splat and sets the default culture. It then
 * hooks the message subscriptions, starts a metadata refresh and shows the login page. The OnMFA,
 * OnMetadata and OnHome flags are set only through MessagingCenter messages. OnResume and
 * SelectPageToShow read them to choose between re-running MFA checks, refreshing metadata or
 * swapping MainPage for an update or announcement view. The subscriptions are registered before
 * CheckForMetadata runs and before MainPage is assigned.
 */
using BrideLor.Helpers;
using BrideLor.Styles;
using FormsToolkit;
using Xamarin.Auth;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
using Splat;
using BrideLor.Authentication;
using Plugin.Connectivity.Abstractions;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Http;
using System.Globalization;
using OxyPlot.Xamarin.Forms;
using FFImageLoading.Forms.Platform;

namespace BrideLor
{
    public partial class BrideLorMainApp : Application
    {

        /// <summary>
        /// Assigned in the constructor right after InitializeComponent, so it stays null if that
        /// call throws, and it points to the most recently constructed instance.
        /// </summary>
        private static BrideLorMainApp _instance;
        public static int ScreenWidth { get; set; }
        public static int ScreenHeight { get; set; }
        public static string AppVersion { get; set; }
        public static string AppBuildNumber { get; set; }

        /// <summary>
        /// Culture name chosen by LanguageSelector, either the stored setting or one of "es-mx" and
        /// "en-us".
        /// </summary>
        public static string Language { get; set; }
        /// <summary>
        /// Toggled by the "OnMFA"/"OffMFA" messages; while true, OnResume skips the MFA and
        /// MelraRix refresh.
        /// </summary>
        public bool OnMFA { get; set; }
        /// <summary>
        /// Toggled by "OnMetadata"/"OffMetadata"; it gates both OnResume and which branch
        /// SelectPageToShow takes.
        /// </summary>
        public bool OnMetadata { get; set; }
        public bool OnHome { get; set; }
        public bool OpenAppSettings { get; set; }

        public Action<DateTime> TriggerTimeChange { get; set; }
        public Action<string> TriggerTimeZoneChange { get; set; }
        public Action<DateTime> PunchclockTriggerTimeChange { get; set; }
        public Action<string> PunchclockTriggerTimeZoneChange { get; set; }
        /// <summary>
        /// IsNetworkReachable value will be true is Device is connected to either wifi network or cellular network. 
        /// As there is no guarantee that cellular network is connected to internet.
        /// There are scenarios where Zallaria app screen will not load, error: no connection, icore is still connecting.
        /// </summary>
        public static bool IsNetworkReachable { get; set; }

        public static BrideLorMainApp Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// The alert is shown only while IsNetworkReachable is false. It is posted to the main
        /// thread, so any thread can call this, and the title, message and button come from
        /// dictionary keys rather than literal text.
        /// </summary>
        public static void DisplayNetworkError()
        {
            if (!IsNetworkReachable)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
                });
            }
        }

        /// <summary>
        /// Every step runs inside one try; on any exception it is reported and construction stops,
        /// so later steps, including assigning MainPage, are skipped.
        /// </summary>
        public BrideLorMainApp(AccountStore accountStore)
        {
            try
            {
                InitializeComponent();
                _instance = this;
                // Kick our Refit/Splat wiring up here
                var keyStore = new SecureTokenRepository<AccessCredentials>(accountStore, AccessCredentialsAccountConverter.Instance);
                var tokenMaintainer = new AccessCredentialsMaintainer(keyStore);
                // Registered as a constant so every resolve returns this same maintainer, which is
                // also the one captured by the HttpClient factory below.
                Locator.CurrentMutable.RegisterConstant(tokenMaintainer, typeof(AccessCredentialsMaintainer));
                // Lazy singleton: the client is built on the first resolve of HttpClient and
                // reused after that.
                Locator.CurrentMutable.RegisterLazySingleton(() => ZallariaApiHttpClient.CreateAuthenticatedClient(tokenMaintainer), typeof(HttpClient));

                // Runs before anything else localised, because LanguageSelector sets
                // DefaultThreadCurrentCulture.
                Language = LanguageSelector();

                // Due time and period are both Timeout.Infinite, so the timer is created disabled
                // and fires only after Change is called on it; the callback moves
                // CheckServerStatus onto the thread pool.
                servertimer = new System.Threading.Timer(async(userData) =>
                {
                   await Task.Run(() => Util.Instance.CheckServerStatus());
                }, null, Timeout.Infinite, Timeout.Infinite);
                // Only exception objects that are System.Exception are reported; anything else
                // thrown is ignored by this handler.
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(delegate(Object s, UnhandledExceptionEventArgs e) {
                    Exception ex = e.ExceptionObject as Exception;
                    if (ex != null)
                    {
                        Logger.ReportException(ex);
                    }
                });

                SubscribeForMessages();
                SubscribeToDisplayAlertMessages();

                // Takes an initial snapshot, and the handler below keeps it current; a true value
                // means wifi or cellular is up, not that the internet is reachable.
                IsNetworkReachable = CrossConnectivity.Current.IsConnected;

                // Monitor to see if connectivity changes.
                CrossConnectivity.Current.ConnectivityChanged += (sender, args) =>
                {
                    IsNetworkReachable = args.IsConnected;
                };

                // Triggered with the "Start" reason before MainPage is assigned, so the login page
                // below is what any later page selection starts from.
                CheckForMetadata();
                MainPage = new CustomNavigationPage(new LoginView(true));
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                return;
            }
        }

        private readonly System.Threading.Timer servertimer;

        private void SelectPageToShow(bool isCalledFromOnResume = false)
        {
            // Only the first matching case is shown, in this order: blocking update, blocking
            // announcement, non-blocking update, non-blocking announcement (not on resume, where it
            // would replace the signed-in pages). With none of them, MainPage is left unchanged.
            if (!OnMetadata)
            {
                // if an App Update is available, we need to show the Update View
                if (MetadataHelper.Instance.HasBlockingAppUpdate)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        MainPage = MetadataHelper.Instance.updateAppView;
                    });
                }
                // if an Announcement is available, we need to show the Announcement View
                else if (MetadataHelper.Instance.HasBlockingAnnouncement)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        MainPage = MetadataHelper.Instance.announcementView;
                    });
                }
                // if a Non-Blocking Update page is available, we need to show the login view and the pop up at first app entry
                else if (MetadataHelper.Instance.HasNonBlockingAppUpdate)
                {
                    // Called before the prompt check, so the prompt view is set up each time this
                    // branch runs.
                    MetadataHelper.Instance.ConfigureUpdatePromptParams();

                    // The prompt is shown once per stored setting. For example, a first call with
                    // a non-blocking update shows the update view and sets the flag, and a later
                    // call in the same state replaces MainPage with a fresh login view.
                    if (!Settings.IsUserPromptedForNonBlockingAppUpdate && MetadataHelper.Instance.updateAppView != null)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // Parent is set to the current page before it is replaced, so the
                            // update view keeps a reference to the page it covers.
                            MetadataHelper.Instance.updateAppView.Parent = MainPage;
                            MainPage = MetadataHelper.Instance.updateAppView;
                            Settings.IsUserPromptedForNonBlockingAppUpdate = true;
                        });

                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            MainPage = new CustomNavigationPage(new LoginView(true));
                        });
                    }
                }
                // if a Non-Blocking Announcement is available, we need to add that to the existing view
                else if (MetadataHelper.Instance.HasNonBlockingAnnouncement && !isCalledFromOnResume)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // As with the update prompt, the announcement view is parented to the page
                        // it replaces.
                        MetadataHelper.Instance.announcementView.Parent = MainPage;
                        MainPage = MetadataHelper.Instance.announcementView;
                    });
                }
            }
            else {
                // Announcement and Update was removed on service side
                bool IsNotAnnouncementOrUpdate = !(MetadataHelper.Instance.HasNonBlockingAppUpdate || MetadataHelper.Instance.HasBlockingAppUpdate
                    || MetadataHelper.Instance.HasBlockingAnnouncement || MetadataHelper.Instance.HasNonBlockingAnnouncement);

                // When metadata mode is on but all four metadata flags are now false, this branch
                // runs. The "OffMetadata" message is caught by the subscription in
                // SubscribeForMessages, which clears OnMetadata, and then the login view is
                // restored. If any flag is still set, nothing changes.
                if(IsNotAnnouncementOrUpdate)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        MessagingCenter.Send<string>("Announcement", "OffMetadata");
                        MainPage = new CustomNavigationPage(new LoginView(true));
                    });
                }
            }
            
        }

        public void CheckForMetadata()
        {
            MetadataHelper.Instance.RefreshMetadata("Start");
        }

        /// <summary>
        /// Async void, so only exceptions inside the try, including those after the await, are
        /// reported; nothing happens unless an employee is logged in and a MainPage exists.
        /// </summary>
        protected override async void OnResume()
        {
            try
            {
                // AppCenter is started on every resume with the stored secret.
                Microsoft.AppCenter.AppCenter.Start(Settings.AppCenterSecret, typeof(Microsoft.AppCenter.Analytics.Analytics), typeof(Microsoft.AppCenter.Crashes.Crashes));

                // Reload MelraRix only if MFA is not loaded.
                if (Settings.IsEmployeeLoggedIn && Application.Current?.MainPage != null)
                {
                    var isCalledFromOnResume = true;
                    if (!OnMFA) {
                        if(!OnMetadata)
                        {
                            // MFA is initialised only when the cached status is false; the
                            // challenge check below runs either way.
                            if(!MFAHelper.Instance.GetCachedMFAStatus())
                            {
                               MFAHelper.Instance.Initialize();
                            }

                            /*
                         * After cache timeout, if we retrieve for personinformation first, MFA will be set off, 
                         * switch to PayVet/Shifts page before we have chance to check for MFA Challenge again. 
                         * As a work around, we add another check for MFA challenge here in case original check in Initialize() method is missed.
                         * */
                            await MFAHelper.Instance.CheckForMFAChallenge();

                            MFAHelper.Instance.RefreshMelraRix();
                        }
                    }

                    // When MFA is bypassed and neither MFA nor metadata is active, "OnMetadata" is
                    // sent first so OnMetadata is already true while the "Login" refresh runs.
                    // Otherwise the page is chosen directly, with the resume flag set so
                    // non-blocking announcements are skipped.
                    var isMFABypassed = Settings.IsMFABypassed;
                    if (isMFABypassed && !OnMFA && !OnMetadata)
                    {
                        Xamarin.Forms.MessagingCenter.Send<string>("Metadata", "OnMetadata");
                        MetadataHelper.Instance.RefreshMetadata("Login");
                    }
                    else
                    {
                        SelectPageToShow(isCalledFromOnResume);
                    }
                }
            }
            catch (Exception ex)
            {
                // Tagged with the environment in use so resume failures can be told apart by
                // environment.
                Logger.ReportException(ex, new System.Collections.Generic.Dictionary<string, string> { { "environment", Settings.EnvironmentInUse } });
            }
        }

        /// <summary>
        /// Each flag is driven by an on/off message pair with string subscribers; "CheckandShow"
        /// runs SelectPageToShow without the resume flag, so non-blocking announcements can appear,
        /// and "Logout" is passed to Util.
        /// </summary>
        void SubscribeForMessages()
        {
            Xamarin.Forms.MessagingCenter.Subscribe<string>("MFA", "OnMFA", (sender) =>
            {
                OnMFA = true;
            });

            Xamarin.Forms.MessagingCenter.Subscribe<string>("MFA", "OffMFA", (sender) =>
            {
                OnMFA = false;
            });

            Xamarin.Forms.MessagingCenter.Subscribe<string>("Metadata", "OnMetadata", (sender) =>
            {
                OnMetadata = true;
            });

            Xamarin.Forms.MessagingCenter.Subscribe<string>("Metadata", "OffMetadata", (sender) =>
            {
                OnMetadata = false;
            });
            Xamarin.Forms.MessagingCenter.Subscribe<string>("Metadata", "CheckandShow", (sender) =>
            {
                SelectPageToShow();
            });

            Xamarin.Forms.MessagingCenter.Subscribe<string>("Home", "OnHome", (sender) =>
            {
                OnHome = true;
            });

            Xamarin.Forms.MessagingCenter.Subscribe<string>("Home", "OffHome", (sender) =>
            {
                OnHome = false;
            });

            Xamarin.Forms.MessagingCenter.Subscribe<string>("LogoutApp", "Logout", (sender) =>
            {
                Util.Instance.LogoutApp();
            });

        }

        /// <summary>
        /// Each handler posts to the main thread and shows the dialog on the current MainPage. If
        /// there is no MainPage, the task is null and OnCompleted is never invoked.
        /// </summary>
        static void SubscribeToDisplayAlertMessages()
        {
            try
            {
                MessagingService.Current.Subscribe<MessagingServiceAlert>("DisplayAlert",
                    (service, info) =>
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            var alertTask = Current?.MainPage?.DisplayAlert(info.Title, info.Message, info.Cancel);
                            if (alertTask != null)
                            {
                                await alertTask;
                                info?.OnCompleted?.Invoke();
                            }
                        });
                    });

                MessagingService.Current.Subscribe<MessagingServiceQuestion>("DisplayQuestion",
                    (service, info) =>
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            var questionTask = Current?.MainPage?.DisplayAlert(info.Title, info.Question, info.Positive, info.Negative);
                            if (questionTask != null)
                            {
                                // True when the Positive button was chosen and false for Negative.
                                var result = await questionTask;
                                info?.OnCompleted?.Invoke(result);
                            }
                        });
                    });

                MessagingService.Current.Subscribe<MessagingServiceChoice>("DisplayOption",
                    (service, info) =>
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            var choiceTask = Application.Current?.MainPage?.DisplayActionSheet(info.Title, info.Cancel, info.Destruction, info.Items);
                            if (choiceTask != null)
                            {
                                // The text of the chosen button, as returned by
                                // DisplayActionSheet.
                                var result = await choiceTask;
                                info?.OnCompleted?.Invoke(result);
                            }
                        });
                    });
            }
            catch (System.Exception ex)
            {
                Logger.ReportException(ex);
            }
        }

        /// <summary>
        /// A non-empty stored language wins and is applied as is, and a name CultureInfo cannot
        /// parse throws into the constructor's catch. Otherwise the device language is read per
        /// platform, with other platforms keeping "en-us".
        /// </summary>
        private string LanguageSelector()
        {
            string lang;
            void SetLanguage(string language)
            {
                // Sets only the default culture for threads, not the UI culture.
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new CultureInfo(language);
            }

            if (!string.IsNullOrEmpty(Settings.DeviceLanguage)) // if a language was stored in Settings - We'll use it
            {
                lang = Settings.DeviceLanguage;
                SetLanguage(lang);
            }
            else
            {
                var deviceLanguage = "en-us";
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        deviceLanguage = DependencyService.Get<IDeviceLanguage>().GetDeviceLanguage();
                        break;
                    case Device.Android:
                        // Android reports names such as "es-ES", lowercased here to "es-es", which
                        // the Spanish check below matches.
                        deviceLanguage = CultureInfo.CurrentUICulture.Name.ToLowerInvariant();
                        break;
                }

                // Contains is case-sensitive, so only a lowercase "es-" prefix, such as "es-es" or
                // "es-ar", maps to "es-mx", and every other value falls back to "en-us".
                if (deviceLanguage.Contains("es-")){ // if Device Settings Language is Spanish - We'll use the Mexican Spanish dialect
                    lang = "es-mx";
                    SetLanguage(lang);
                }
                else // For any other Device Settings Language - We'll use English
                {
                    lang = "en-us";
                    SetLanguage(lang);
                }
            }
            Logger.TrackEvent($"App Language - {lang}");
            return lang;
        }

    }
}
