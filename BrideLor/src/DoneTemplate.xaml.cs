/*
 * Builds the content of one home-screen tile for a single app feature and turns taps on it into
 * navigation, an external link or a time punch. The constructor wraps the tile data in a
 * DoneTemplateViewModel, then LoadUIControls fills in the parts for that feature and finally calls
 * DeepLinkToFeature. That call opens the feature page at once if a push notification targeted this
 * tile. GoToFeaturePage switches on the feature to pick the page or action. The punch path
 * (CreatePunch, TryCreatePunch, SetPunchButtonStatus) shares the _tgrForPunch recognizer and
 * disables the punch button for PunchInterval seconds after the last punch made on the device.
 */
using FFImageLoading.Svg.Forms;
using BrideLor.Helpers;
using BrideLor.Models;
using BrideLor.Models.Time;
using BrideLor.Models.TimeOff;
using BrideLor.Services;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using BrideLor.ViewModels.Home;
using BrideLor.ViewModels.ManagerDashboard;
using BrideLor.ViewModels.Time;
using BrideLor.Views.ManagerDashboard;
using System;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DoneTemplate : ContentView, BrideLor.ViewModels.Time.IPunchCollection, ITapLock
    {
        /// <summary>
        /// Cooldown in seconds after a punch created on this device, during which the punch button
        /// shows the submitted image and ignores taps.
        /// </summary>
        private const int PunchInterval = 60; // 60 seconds
        protected readonly IToast _toastInterface;
        private readonly DoneTemplateViewModel _doneViewModel;
        private readonly AppConstants.AppFeature _feature;
        private readonly IActivityIndicator _activityIndicator;
        /// <summary>
        /// Created only for a TimeCard tile when the context has punch access; SetPunchButtonStatus
        /// adds it to and removes it from imgBtnPunch.
        /// </summary>
        private TapGestureRecognizer _tgrForPunch;
        /// <summary>
        /// Holds the most recent punch view model created by TryCreatePunch, either the detail or
        /// the quick variant.
        /// </summary>
        private PunchViewModelBase PunchViewModel;
        private ContentPage _detailView;
        /// <summary>
        /// Starts from the tile data and is replaced when a new earned-wages link is fetched in
        /// GoToFeaturePage.
        /// </summary>
        private EarnedWagesResponseModel _earnedWages;

        public TapLockVars TapLockVars { get; set; }

        /// <summary>
        /// InitializeComponent must run first so the named controls exist. The binding context must
        /// be set before LoadUIControls, which reads _doneViewModel.
        /// </summary>
        public DoneTemplate(AppConstants.AppFeature feature, TileDataModel data, HomeTileViewModel homeTileViewModel)
        {
            this.InitializeComponent();
            this._feature = feature;
            this._earnedWages = data.earnedWages;
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            _toastInterface = DependencyService.Get<IToast>();
            this.BindingContext = new DoneTemplateViewModel(feature, data, homeTileViewModel);
            this._doneViewModel = (DoneTemplateViewModel)this.BindingContext;
            this.LoadUIControls();
        }

        private void LoadUIControls()
        {
            // One style is shared by every label in the time-off balance rows built below.
            var textColorStyle =  DeviceStyles.GetStyle_TileContentText();

            // Punch wiring needs both the TimeCard feature and punch access. Otherwise
            // _tgrForPunch stays null and SetPunchButtonStatus is never called.
            if (this._feature == AppConstants.AppFeature.TimeCard && Util.Instance.AppContext.HasPunch)
            {
                this._tgrForPunch = new TapGestureRecognizer();
                _tgrForPunch.Tapped += CreatePunch;
                // Runs after the recognizer exists, because it attaches or detaches that same
                // instance.
                SetPunchButtonStatus();
            }
            if (this._feature == AppConstants.AppFeature.TimeSheet)
            {
                // Inject styles in code, as implicit style for labels is set to MediumGray
                // and XF doesnt provide a way to change/override this in xaml.
                lblHoursLoggedData.Style = DeviceStyles.GetStyle_DarkFontColor_Light(AppConstants.Font29);
                lblHoursLogged.Style = DeviceStyles.GetStyle_DarkFontColor_Light(AppConstants.Font14);
                lblCurrentPayPeriod.Style = DeviceStyles.GetStyle_PunchClockFontColor_Light(AppConstants.Font13);
                lblLogTodaysHours.Style = DeviceStyles.GetStyle_MFAPromptBlueBoldLabel();

                // One recognizer is attached to both the stack and its label, so a tap on either
                // runs LogTodaysHours.
                TapGestureRecognizer tapGesture = new TapGestureRecognizer();
                tapGesture.Tapped += LogTodaysHours;
                this.slLogTodaysHours.GestureRecognizers.Add(tapGesture);
                this.lblLogTodaysHours.GestureRecognizers.Add(tapGesture);
            }
            if (this._feature == AppConstants.AppFeature.TimeOff)
            {
                // A null or empty balance list shows the localized no-data message instead of
                // rows.
                if (_doneViewModel.TimeOffBalances != null && _doneViewModel.TimeOffBalances.Any())
                {
                    foreach (TimeOffAccrualDetails acc in _doneViewModel.TimeOffBalances)
                    {
                        // Each balance becomes one horizontal row with a bold description and the
                        // balance text. With format "0.##", a balance of 8 prints as "8", 7.5 as
                        // "7.5" and 3.456 as "3.46", and the localized hoursAvailable text follows
                        // it.
                        StackLayout stackLayout = new StackLayout()
                        {
                            Orientation = StackOrientation.Horizontal
                        };
                        stackLayout.HorizontalOptions = LayoutOptions.StartAndExpand;
                        // Left Content
                        stackLayout.Children.Add(new Label { Text = acc.BenefitDescription }.With(label => { label.Style = textColorStyle;label.FontFamily = DeviceStyles.GetDeviceFontFamily();label.FontAttributes = Xamarin.Forms.FontAttributes.Bold; }));
                        // Right Content
                        stackLayout.Children.Add(new Label { Text = string.Concat(acc.AvailableBalance.ToString("0.##"), ResourceHandler.GetPropertyValue("hoursAvailable")) }.With(label => label.Style = textColorStyle));
                        this.slTimeOffBalances.Children.Add(stackLayout);
                    }
                }
                else
                {
                    this.lblNoData.IsVisible = true;
                    this.lblNoData.Text = ResourceHandler.GetPropertyValue("msgNoTimeOffTile");
                }
            }
            if (this._feature == AppConstants.AppFeature.Calendar)
            {
                // Both next-shift labels are shown or hidden together, depending on whether the
                // view model has next-shift text.
                if (string.IsNullOrEmpty(_doneViewModel.NextShift))
                {
                    lblData.IsVisible = false;
                    NextShiftText.IsVisible = false;
                }
                else
                {
                    lblData.IsVisible = true;
                    NextShiftText.IsVisible = true;
                }
            }
            // Runs for every feature, after the tile UI is built, so that a notification-driven
            // jump happens once the tile is complete.
            DeepLinkToFeature();
        }

        private void DeepLinkToFeature()
        {
            // If the feature from a clicked notification equals this tile's feature, the spinner
            // is hidden and the tile acts as if it had been tapped.
            var notificationClicked = PushNotificationsHelper.GetNotificationFeature();
            if (this._feature == notificationClicked)
            {
                _activityIndicator.HideActivityIndicator();
                GoToFeaturePage();
            }
        }

        /// <summary>
        /// The default parameters let this run both as a tap handler and as a direct call from
        /// DeepLinkToFeature. MessageType is cleared before the tap-lock and session checks, so it
        /// is reset even when those checks return early.
        /// </summary>
        private async void GoToFeaturePage(object sender = null, EventArgs args = null)
        {
            Util.Instance.MessageType = null;
            if (!this.AcquireTapLock() || !Util.Instance.HasValidSession()) return;

            AppContext context = Util.Instance.AppContext;

            Logger.TrackEvent("User Clicked Tile - " + _feature);

            // SubView is set before the switch, so it is set even for cases that end without
            // pushing a page.
            AppConstants.SubView = true;
            switch (this._feature)
            {
                // A TimeCard tap shows the network error when offline. Otherwise it opens the
                // timecard summary if the context has a timecard, else the punch clock.
                case AppConstants.AppFeature.TimeCard:
                    if (!BrideLorMainApp.IsNetworkReachable)
                    {
                        BrideLorMainApp.DisplayNetworkError();
                    }
                    else if (context.HasTimeCard)
                    {
                        await this.Navigation.PushAsync(new TimeCardSummaryView(), false);
                    }
                    else
                    {
                        await this.Navigation.PushAsync(new PunchclockView(context.PunchclockContext.PunchClockViewModel), false);
                    }
                    break;

                case AppConstants.AppFeature.TimeSheet:
                    await this.Navigation.PushAsync(new TimeSheetSummaryView(context.TimeSheetContext.TimeSheetSummaryViewModel), false);
                    BrideLorMainApp.DisplayNetworkError();
                    break;

                case AppConstants.AppFeature.Pay:
                    await this.Navigation.PushAsync(new PayView(context.PayContext.PayViewModelContext), false);
                    BrideLorMainApp.DisplayNetworkError();
                    break;

                case AppConstants.AppFeature.Recognition:

                    if (await Util.Instance.HasValidRecognitionSession())
                    {
                        await this.Navigation.PushAsync(new RecognitionsListView(context.RecognitionContext.Recognitions), false);
                    }
                    BrideLorMainApp.DisplayNetworkError();
                    break;

                case AppConstants.AppFeature.PayActiv:
                    // The stored link is reused only if it has not been opened yet and was
                    // generated less than 9 minutes ago. For example, a link made 5 minutes ago
                    // and not yet opened is opened directly. A link already opened, or one 10
                    // minutes old, leads to a new request.
                    if (!Settings.WasPayActivLinkAccessed && (DateTime.UtcNow - Settings.PayActivLinkGeneratedTime).TotalMinutes < 9)
                    {
                        Settings.WasPayActivLinkAccessed = true;
                        Device.OpenUri(new Uri(_earnedWages.ConnectLink));
                    }
                    else
                    {
                        try
                        {
                            _activityIndicator?.ShowActivityIndicator();

                            var payActiv = ServiceFactory.CreateNextPayDateService();
                            // The request identity comes from the selected client and the
                            // signed-in user. UniqueUserId is derived from the employee uid
                            // together with the client id.
                            var payActivAuthRequest = new EarnedWagesRequestModel()
                            {
                                UniqueUserId = EmployeeGuidHelper.NewGuid(Util.Instance.SelectedClient.EmployeeUid, Util.Instance.SelectedClient.ClientId).ToString(),
                                FirstName = Util.Instance.UserInfo.FirstName,
                                LastName = Util.Instance.UserInfo.LastName,
                                Email = Util.Instance.UserInfo.EmailAddress,
                                EmployerID = Util.Instance.SelectedClient.ClientId
                            };

                            var earnedWages = await payActiv.GetPayActivInformationTask(payActivAuthRequest);

                            _activityIndicator?.HideActivityIndicator();

                            // An empty link from the service shows a generic error. The break
                            // leaves the switch from inside the try block.
                            if (string.IsNullOrEmpty(earnedWages.ConnectLink))
                            {
                                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
                                break;
                            }

                            // The fresh link, its UTC creation time and the accessed flag are
                            // stored together. A later tap therefore always fetches a new link,
                            // because the accessed flag is already set.
                            _earnedWages = earnedWages;
                            Settings.PayActivLinkGeneratedTime = DateTime.UtcNow;
                            Settings.WasPayActivLinkAccessed = true;
                            Device.OpenUri(new Uri(_earnedWages.ConnectLink));
                        }
                        catch (Exception)
                        {
                            _activityIndicator?.HideActivityIndicator();
                            AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
                        }
                    }
                    break;

                case AppConstants.AppFeature.Calendar:
                    await this.Navigation.PushAsync(new CalendarView(context.CalendarContext.CalendarViewModel), false);
                    BrideLorMainApp.DisplayNetworkError();
                    break;
                case AppConstants.AppFeature.TimeOff :
                    // The context flag chooses between the existing time-off view, built from its
                    // view model, and the newer time-off view.
                    if (Util.Instance.AppContext.HasTODTimeOff)
                    {
                        await this.Navigation.PushAsync(new TimeOffView(context.TimeOffContext.TimeOffViewModel), false);
                    }
                    else
                    {
                        await this.Navigation.PushAsync(new NewTimeOffView(), false);
                    }
                    BrideLorMainApp.DisplayNetworkError();
                    break;
                case AppConstants.AppFeature.CompanyDirectory:
                    if (!BrideLorMainApp.IsNetworkReachable)
                    {
                        BrideLorMainApp.DisplayNetworkError();
                    }
                    else
                    {
                        await this.Navigation.PushAsync(new CompanyDirectoryView(context.CompanyDirectoryContext.CompanyDirectoryViewModel), false);
                    }
                    break;
                case AppConstants.AppFeature.MyDocuments:

                    await this.Navigation.PushAsync(new MyDocumentsListView(context.MyDocumentsContext.MyDocumentsList), false);

                    BrideLorMainApp.DisplayNetworkError();
                    break;

                case AppConstants.AppFeature.Benefits:
                    await this.Navigation.PushAsync(new BenefitsView(), false);
                    break;
                // The partner single-sign-on cases share one pattern: they check the network first
                // and pass the feature to SSOByPartnerHelper.
                case AppConstants.AppFeature.Bswift:
                    if (!BrideLorMainApp.IsNetworkReachable)
                    {
                        BrideLorMainApp.DisplayNetworkError();
                    }
                    else
                    {
                        SSOByPartnerHelper.NavigateTo(AppConstants.AppFeature.Bswift);
                    }
                    break;
                case AppConstants.AppFeature.CompanyLearning:
                    if (!BrideLorMainApp.IsNetworkReachable)
                    {
                        BrideLorMainApp.DisplayNetworkError();
                    }
                    else
                    {
                        SSOByPartnerHelper.NavigateTo(AppConstants.AppFeature.CompanyLearning);
                    }
                    break;
                case AppConstants.AppFeature.Ximble:
                    await DownloadAndLaunchXimbleApp();
                    break;
                case AppConstants.AppFeature.ATS:
                    if (!BrideLorMainApp.IsNetworkReachable)
                    {
                        BrideLorMainApp.DisplayNetworkError();
                    }
                    else
                    {
                        SSOByPartnerHelper.NavigateTo(AppConstants.AppFeature.ATS);
                    }
                    break;               
                case AppConstants.AppFeature.ManageTimeOff:
                    await this.Navigation.PushAsync(new ManageEmployeesSwitcherView(CurrentlyViewing.ManageTimeOff), false);
                    BrideLorMainApp.DisplayNetworkError();
                    break;
                case AppConstants.AppFeature.ManageTimeCardApprovals:
                    await this.Navigation.PushAsync(new ManageEmployeesSwitcherView(CurrentlyViewing.ManageTimeCardApprovals), false);
                    BrideLorMainApp.DisplayNetworkError();
                    break;
                case AppConstants.AppFeature.TasksAndNotifications:
                    // This case sends a messaging-center message on the "DeepLink" topic instead
                    // of pushing a page. Whatever is subscribed to that topic handles the
                    // navigation.
                    MessagingCenter.Send<string>("Alerts", "DeepLink");
                    break;
                case AppConstants.AppFeature.ManageEmployees:
                    // The AllPeople view is chosen only when the user can manage employees but
                    // does not have manage-my-team permission. Every other combination opens
                    // MyTeam.
                    if (Util.Instance.AccessPermissions.HasManageEmployees && !Util.Instance.AccessPermissions.HasManageMyTeam)
                    {
                        await this.Navigation.PushAsync(new ManageEmployeesSwitcherView(CurrentlyViewing.AllPeople), false);
                    }
                    else
                    {
                        await this.Navigation.PushAsync(new ManageEmployeesSwitcherView(CurrentlyViewing.MyTeam), false);
                    }
                    BrideLorMainApp.DisplayNetworkError();
                    break;
                case AppConstants.AppFeature.ViewAllPeople:
                    await this.Navigation.PushAsync(new ManageEmployeesSwitcherView(CurrentlyViewing.AllPeople), false);
                    break;
                case AppConstants.AppFeature.CompanyNews:
                    await this.Navigation.PushAsync(new ArticlesListView(context.CompanyNewsContext.ArticleList), false);
                    BrideLorMainApp.DisplayNetworkError();
                    break;
            }
        }

        /// <summary>
        /// Passes a success callback and an error callback to the helper. On success it pushes a
        /// view built from the returned view model without awaiting the push. On error it logs the
        /// exception, hides the spinner and shows a localized error alert.
        /// </summary>
        async Task DownloadAndLaunchXimbleApp()
        {
            await XimbleHelper.GetXimbleAppLauncherInformation(
                (vm) =>
                {
                    var ximbleView = new XimbleView(vm);
                    Navigation.PushAsync(ximbleView);
                },
                Exception =>
                {
                    Logger.Log("error downloading and opening ximble", Exception);

                    _activityIndicator.HideActivityIndicator();
                    AlertsHelper.DisplayAlert(
                        LanguageExtension.Localize("ErrorTitle"),
                        LanguageExtension.Localize("UnknownError"),
                        LanguageExtension.Localize("AlertOk"));
                }
            );
        }

        private async void CreatePunch(object sender, EventArgs args)
        {
            // The session check comes first, so no tap lock is taken when the session is invalid.
            if (!Util.Instance.HasValidSession()) return;

            if (this.AcquireTapLock())
            {
                await TryCreatePunch();
            }
        }

        private async void LogTodaysHours(object sender, EventArgs args)
        {
            // Short-circuit order means the tap lock is requested only after the session check
            // passes.
            if (!Util.Instance.HasValidSession() || !this.AcquireTapLock(4))
            {
                return;
            }
            AppConstants.SubView = true;
            // Opens the daily details page for the current local time with a new, empty daily
            // detail.
            await this.Navigation.PushAsync(new TimeSheetDetailsView(new TimeSheetDailyDetail(), DateTime.Now), false);
        }

        /// <summary>
        /// DateTime.MinValue means no punch has been recorded on the device, so the button is
        /// enabled. Example: a punch made 20 seconds ago gives totalSeconds 20, which is below 60.
        /// The button then shows the submitted image and loses its recognizer, and a one-second
        /// timer counts down from 40 before restoring both.
        /// </summary>
        private void SetPunchButtonStatus()
        {
            if (Util.Instance.LastPunchCreatedTimeOnDevice > DateTime.MinValue)
            {
                double totalSeconds = (DateTime.Now - Util.Instance.LastPunchCreatedTimeOnDevice).TotalSeconds;
                if (totalSeconds < PunchInterval)
                {
                    imgBtnPunch.Source = GetPunchButtonImageSource("Punch_Submitted");
                    imgBtnPunch.GestureRecognizers.Remove(this._tgrForPunch);

                    // The remaining wait is kept as a double, so a fractional value such as 39.6
                    // ends on the tick where it drops to zero or below.
                    var timerDuration = PunchInterval - totalSeconds;
                    Device.StartTimer(TimeSpan.FromSeconds(1), () => {
                        // The value is decremented before the comparison. Returning false stops
                        // the Device.StartTimer callback; returning true schedules the next tick.
                        if ((timerDuration -= 1) <= 0)
                        {
                            imgBtnPunch.Source = GetPunchButtonImageSource("Btn_CreatePunch");
                            imgBtnPunch.GestureRecognizers.Add(this._tgrForPunch);

                            // Cancel the timer
                            return false;
                        }

                        // Perform this again after 1 second
                        return true;
                    });
                }
                else
                {
                    // The interval has already passed, so the button is enabled right away.
                    imgBtnPunch.Source = GetPunchButtonImageSource("Btn_CreatePunch");
                    imgBtnPunch.GestureRecognizers.Add(this._tgrForPunch);
                }
            }
            else
            {
                imgBtnPunch.Source = GetPunchButtonImageSource("Btn_CreatePunch");
                imgBtnPunch.GestureRecognizers.Add(this._tgrForPunch);
            }
        }

        private ImageSource GetPunchButtonImageSource(string resourceName)
        {
            return ResourceHandler.GetControlImage(resourceName);
        }

        private async Task TryCreatePunch()
        {
            // Offline taps only hide the spinner and show the network error; no punch view model
            // is created.
            if (BrideLorMainApp.IsNetworkReachable)
            {
                var permissions = Util.Instance.AccessPermissions;
                var punchService = ServiceFactory.CreateTimePunchService();
                var toast = DependencyService.Get<IToast>();

                // Users with detail-punch permission get a modal form, and this tile is passed in
                // as the punch collection. Everyone else gets a one-tap quick punch performed
                // immediately.
                if (permissions.HasESSDetailPunch)
                {
                    var pvm = new DetailTimePunchViewModel(this, punchService, toast, null);
                    PunchViewModel = pvm;
                    _detailView = new DetailPunchView(pvm);
                    await Navigation.PushModalAsync(_detailView);
                }
                else
                {
                    PunchViewModel = new QuickTimePunchViewModel(punchService, toast, null);

                    // A null result or a restricted punch ends the flow without a survey or a tile
                    // reload.
                    var result = await PunchViewModel.PerformPunch();

                    if (result != null && !Util.Instance.PunchWasRestricted)
                    {
                        // The survey page opens only when the last punch response's attestation is
                        // marked as shown and its survey has at least one response. The captured
                        // toast is then shown. In every other case the home tile is reloaded
                        // instead.
                        if (Util.Instance.LastPunchResponse?.AttestationResponse?.HasShown == true
                            && Util.Instance.LastPunchResponse.AttestationResponse.AttestationSurvey != null
                            && Util.Instance.LastPunchResponse.AttestationResponse.AttestationSurvey.Responses.Any())
                        {
                            await Navigation.PushModalAsync((new PunchSurveyView()), false);
                            _toastInterface.ShowToast(ResourceHandler.GetPropertyValue("PunchCaptured"), true);
                        }
                        else
                        {
                            this._doneViewModel.HomeTileVM.ReloadTile();
                        }
                    }
                }
            }
            else
            {
                this._activityIndicator.HideActivityIndicator();
                BrideLorMainApp.DisplayNetworkError();
            }
        }

        public void TryAddPunch(Punch punch)
        {
        }
    }
}
