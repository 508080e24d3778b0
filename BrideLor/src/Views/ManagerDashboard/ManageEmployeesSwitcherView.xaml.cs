/*
 * A manager dashboard page that shows one of four sub-views (my team, all people, time off, time
 * card approvals) inside the shared slContent layout and switches between them when a modal picker
 * reports a choice. Each sub-view is built the first time its option is chosen with permission,
 * appended to slContent, and kept afterwards, so later switches only toggle visibility. The
 * constructor records the choice in Util.Instance and shows the first view. OnAppearing clears
 * leftover list selections and consumes refresh flags set by other pages, and tapping a search
 * result opens that employee's page and then clears the search.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FFImageLoading.Svg.Forms;
using BrideLor.Helpers;
using BrideLor.Models.ManagerDashboard;
using BrideLor.ViewModels.ManagerDashboard;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using LabelHtml.Forms.Plugin.Abstractions;
using Microsoft.AppCenter.Crashes;
using Telerik.XamarinForms.Common;


namespace BrideLor.Views.ManagerDashboard
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageEmployeesSwitcherView : ContentPage, ITapLock
	{
        readonly ManageEmployeesSwitcherViewModel _vm;
        /// <summary>
        /// Each sub-view field stays null until SwitcherPicked first shows that option with
        /// permission, after which the same instance is reused.
        /// </summary>
        ManageTimeOffDashboardView _vwManageTimeOff;
        ManageTimeCardApprovalsDashboardView _vwManageTimeCards;
        MyTeamView _vwManageEmployees;
        MyTeamView _vwMyTeam;
        readonly IActivityIndicator _activityIndicator;
        /// <summary>
        /// One-shot flag from the constructor: the first OnAppearing while Manage Time Off is shown
        /// refreshes the time-off list once and then clears it.
        /// </summary>
        bool _refreshSwitcher;
        public TapLockVars TapLockVars { get; set; }

        public ManageEmployeesSwitcherView(CurrentlyViewing optionPicked, bool refreshSwitcher = false)
        {
            _refreshSwitcher = refreshSwitcher;
            NavigationPage.SetHasBackButton(this, false);
            // The option is stored on the view model before anything else because GetCurrentView
            // reads it to decide which sub-view to construct.
            _vm = new ManageEmployeesSwitcherViewModel { CurrentlyViewingOption = optionPicked };
            BindingContext = _vm;
            InitializeComponent();
            
            NavigationPage.SetHasBackButton(this, false);

            var switcherContentTapped = new TapGestureRecognizer();

            switcherContentTapped.Tapped += Handle_SwitcherTapped;
			SwitcherTouchArea.GestureRecognizers.Add(switcherContentTapped);


            if(Device.RuntimePlatform == Device.iOS)
                vwManageEmployeesSwitcher.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);

            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            // The chosen option is kept in shared state as well as on the view model, and the
            // popup handler updates it the same way.
            Util.Instance.ManagerDashboardCurrentlyViewing = optionPicked;
            LoadUI(optionPicked);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // A selection left on a list means the user went to a detail page from it and came
            // back, so it is cleared to show no row as selected.
            if (_vwMyTeam?.MyTeamListView != null && _vwMyTeam.MyTeamListView.SelectedItem != null)
            {
                _vwMyTeam.MyTeamListView.ClearValue(ListView.SelectedItemProperty);

                if (Util.Instance.RefreshMyTeam)
                {
                    // The flag is reset before refreshing so one request from another page causes
                    // exactly one reload.
                    Util.Instance.RefreshMyTeam = false;
                    _vwMyTeam.MyTeamListView.BeginRefresh();
                }
            }

            if (_vwManageEmployees?.MyTeamListView != null && _vwManageEmployees.MyTeamListView.SelectedItem != null)
            {
                _vwManageEmployees.MyTeamListView.ClearValue(ListView.SelectedItemProperty);
            }

            if (_vwManageTimeCards?.MyTeamListView != null && _vwManageTimeCards.MyTeamListView.SelectedItem != null)
            {
                _vwManageTimeCards.MyTeamListView.ClearValue(ListView.SelectedItemProperty);

                if (Util.Instance.UpdateTimeCardsList)
                {
                    // A time card list reload also resets the pay period and daily details refresh
                    // flags.
                    Util.Instance.UpdateTimeCardsList = false;
                    Util.Instance.RefreshManageEmployeePayPeriodView = false;
                    Util.Instance.RefreshManageEmployeeDailyDetailsView = false;
                    _vwManageTimeCards.MyTeamListView.BeginRefresh();
                }
            }

            //Set up logic to handle time off status change while in MTO Manage By or Request view
            if (Util.Instance.AppContext.ManageTimeOffVisible && _vm.CurrentlyViewingOption == CurrentlyViewing.ManageTimeOff)
            {
                var lvTimeoffRequests = _vwManageTimeOff.Content.FindByName<ListView>("lvTimeoffRequests");

                if (lvTimeoffRequests != null && lvTimeoffRequests.SelectedItem != null)
                {
                    lvTimeoffRequests.ClearValue(ListView.SelectedItemProperty);
                }

                if (_refreshSwitcher)
                {
                    lvTimeoffRequests.BeginRefresh();
                    _refreshSwitcher = false;
                }

                // The handler clears MessageType on every AppResumed message but reloads the
                // time-off list only when the resumed feature is Manage Time Off. OnDisappearing
                // removes this subscription, so each appearance adds at most one active handler.
                MessagingCenter.Subscribe<string, AppConstants.AppFeature>("Notification", "AppResumed", (sender, args) =>
                {
                    Util.Instance.MessageType = null;
                    if(args == AppConstants.AppFeature.ManageTimeOff)
                        lvTimeoffRequests.BeginRefresh();
                });
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            MessagingCenter.Unsubscribe<string, AppConstants.AppFeature>("Notification", "AppResumed");
        }

        /// <summary>
        /// The option defaults to MyTeam when none is passed, and SwitcherPicked falls back to
        /// MyTeam for any unrecognised value.
        /// </summary>
        void LoadUI(CurrentlyViewing optionPicked = CurrentlyViewing.MyTeam)
        {
            //Controls Localization
            CurrentlyViewingLabel.Text = ResourceHandler.GetControlValue("CurrentlyViewing").ToUpper();

            AppContext appContext = Util.Instance.AppContext;


            //Request View - default is MyTeam
            SwitcherPicked(optionPicked);
        }

        public void Handle_SwitcherTapped(object send = null, EventArgs e = null)
        {
            // A second tap is ignored while the lock is held, so rapid taps cannot open the popup
            // twice.
            if(!this.AcquireTapLock())
                return;

            // The subscription is made before the popup is pushed so its reply cannot be missed,
            // and the handler removes itself after the first choice, so each opening handles one
            // selection.
            MessagingCenter.Subscribe<CurrentlyViewingPopupView, CurrentlyViewing>(this, "CurrentlyViewingSelected", (sender, arg) =>
            {
                Util.Instance.ManagerDashboardCurrentlyViewing = arg;
                SwitcherPicked(arg);
                MessagingCenter.Unsubscribe<CurrentlyViewingPopupView, CurrentlyViewing>(this, "CurrentlyViewingSelected");
            });

            Navigation.PushModalAsync(new CurrentlyViewingPopupView());
        }

        public async void SearchResultsListItemTapped(object sender, ItemTappedEventArgs args)
        {
            // The session check comes before the tap lock, so with no valid session the tap does
            // nothing and no lock is taken.
            if(Util.Instance.HasValidSession(false))
            {
                if(!this.AcquireTapLock())
                    return;

                await ShowMyTeamMemberDetails(args, true);
                // The search text, results and results panel are cleared only after the employee
                // page has been pushed.
                ClearSearch();
            }
        }

        /// <summary>
        /// An AppNetworkError raised while the employee page loads gives a connection alert, and
        /// any other error gives an employee error alert. Both are logged, and the finally block
        /// tracks the event and hides the indicator on every path, including success.
        /// </summary>
        async Task ShowMyTeamMemberDetails(ItemTappedEventArgs args, bool fromSearch = false)
        {
            try
            {
                // With no employee on the selected client, this throws into the general catch
                // below, so the user sees the employee error alert.
                if(!Util.Instance.SelectedClient.EmployeeUid.HasValue)
                    throw new Exception("An employee is required.");

                var item = args.Item as MyTeamSearchResultsModel;
                var employeeInfo = new EmployeeInfo(item.EmployeeUid, item.EmployeeName, string.Empty, Util.Instance.GetProfilePicture(item.EmployeeUid));

                // The employee page opens on its Summary tab and is pushed without animation.
                var manageEmployeeView = new ManageEmployeeView(employeeInfo, tab: "Summary", fromSearch: fromSearch);
                await Navigation.PushAsync(manageEmployeeView, false);
            }
            catch(AppNetworkError appError)
            {
                //If manage employee fails to load, an AppNetworkError will be thrown and will be displayed here.
                Logger.ReportException(appError);
                _activityIndicator?.HideActivityIndicator();

                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
            }
            catch(Exception ex)
            {
                Logger.ReportException(ex);
                _activityIndicator?.HideActivityIndicator();

                AlertsHelper.DisplayAlertWithDictionaryData("AlertTitle", "EmployeeErrorMessage", "AlertOk");
            }
            finally
            {
                Logger.TrackEvent("User Viewed Manage Employee Profile");
                _activityIndicator?.HideActivityIndicator();
            }
        }

        void ClearSearch()
        {
            _vm.SearchText = string.Empty;
            _vm.SearchResults.Clear();
            _vm.IsSearchResultsVisible = false;
        }

        /// <summary>
        /// Each case passes SetContent its own field, its permission flag and the other three
        /// fields to hide. For example, the first AllPeople pick with ManageEmployeesVisible true
        /// builds MyTeamView(false), appends it and hides the rest. Without permission the field
        /// stays null and every other view is hidden, leaving the area empty. Exceptions are logged
        /// and swallowed.
        /// </summary>
        void SwitcherPicked(CurrentlyViewing optionPicked)
        {
            try
            {
                var appCon = Util.Instance.AppContext;

                _vm.CurrentlyViewingOption = optionPicked;

                switch(optionPicked)
                {
                    case CurrentlyViewing.ManageTimeOff:
                        _vwManageTimeOff = (ManageTimeOffDashboardView)SetContent(_vwManageTimeOff, appCon.ManageTimeOffVisible, new List<ContentView>
                        {
                            _vwMyTeam,
                            _vwManageTimeCards,
                            _vwManageEmployees
                        });
                        break;
                    case CurrentlyViewing.ManageTimeCardApprovals:

                        _vwManageTimeCards = (ManageTimeCardApprovalsDashboardView)SetContent(_vwManageTimeCards, appCon.ManageTimeCardApprovals, new List<ContentView>
                        {
                            _vwMyTeam,
                            _vwManageTimeOff,
                            _vwManageEmployees
                        });
                        break;
                    case CurrentlyViewing.AllPeople:
                        // The activity indicator is shown only around the two MyTeamView cases.
                        _activityIndicator.ShowActivityIndicator();
                        _vwManageEmployees = (MyTeamView)SetContent(_vwManageEmployees, appCon.ManageEmployeesVisible, new List<ContentView>
                        {
                            _vwMyTeam,
                            _vwManageTimeOff,
                            _vwManageTimeCards
                        });
                        _activityIndicator.HideActivityIndicator();
                        break;
                    case CurrentlyViewing.MyTeam:
                    default:
                        _activityIndicator.ShowActivityIndicator();
                        _vwMyTeam = (MyTeamView)SetContent(_vwMyTeam, appCon.ManageMyTeamVisible, new List<ContentView>
                        {
                            _vwManageEmployees,
                            _vwManageTimeOff,
                            _vwManageTimeCards
                        });
                        _activityIndicator.HideActivityIndicator();
                        // After My Team is shown, a pending refresh request is consumed here as
                        // well as in OnAppearing.
                        if (Util.Instance.RefreshMyTeam)
                        {
                            Util.Instance.RefreshMyTeam = false;
                            _vwMyTeam.MyTeamListView.BeginRefresh();
                        }
                        break;

                        
                }
            }
            catch(Exception ex)
            {
                Logger.ReportException(ex);
            }
        }

        /// <summary>
        /// A view is created and appended only when permission is granted and none exists yet. An
        /// existing view is shown again whatever the permission value is. Null entries in
        /// hiddenViews are skipped, and the returned view, possibly null, is what the caller
        /// stores.
        /// </summary>
        ContentView SetContent(ContentView view, bool permission, List<ContentView> hiddenViews)
        {
            if(permission && view == null)
            {
                view = GetCurrentView();
                view.IsVisible = true;
                view.VerticalOptions = LayoutOptions.FillAndExpand;
                slContent.Children.Add(view);
            }

            if(view != null)
            {
                view.IsVisible = true;
            }

            foreach(ContentView hiddenView in hiddenViews)
            {
                if(hiddenView != null)
                {
                    hiddenView.IsVisible = false;
                }
            }

            return view;
        }

        /// <summary>
        /// The view model's option decides the type: time off reuses the view model held in
        /// AppContext.ManageTOContext or builds one with null arguments. My Team and All People
        /// both use MyTeamView, passing true and false respectively.
        /// </summary>
        ContentView GetCurrentView()
        {
            switch(_vm.CurrentlyViewingOption)
            {
                case CurrentlyViewing.ManageTimeOff:
                    return new ManageTimeOffDashboardView(Util.Instance.AppContext.ManageTOContext.ManageTimeOffViewModel ?? new ManageTimeOffViewModel(null, null));
                case CurrentlyViewing.ManageTimeCardApprovals:
                    return new ManageTimeCardApprovalsDashboardView();                  
                case CurrentlyViewing.AllPeople:
                    return new MyTeamView(false);
                case CurrentlyViewing.MyTeam:
                default:
                    return new MyTeamView(true);
            }
        }

    }
}
