/*
 * Shows one employee's management tabs (summary, time card, time off) for a manager. The
 * constructor creates the view model, attaches three tab handlers to its load events and then
 * calls LoadData. Each handler builds its tab's view on first load, or rebuilds it when a matching
 * refresh flag on the shared Util.Instance is set; a rebuild replaces the old child and clears the
 * flag. OnAppearing reads those flags to trigger reloads when the page is shown again.
 */
using BrideLor.Models.ManagerDashboard;
using BrideLor.Views.ManageEmployeeProfile;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageEmployeeView : ContentPage, ITapLock
    {
        // PUBLIC PROPERTIES
        public TapLockVars TapLockVars { get; set; }

        // PRIVATE PROPERTIES
        private ManageEmployeeViewModel _vm;

        private readonly EmployeeInfo _selectedEmployee;
        /// <summary>
        /// Each flag turns true once its tab's view has been added, and with the refresh flags it
        /// decides whether a later load event rebuilds that tab.
        /// </summary>
        public bool SummaryViewLoaded;
        public bool TimeCardViewLoaded;
        public bool TimeOffViewLoaded;

        // CONSTRUCTOR
        public ManageEmployeeView(EmployeeInfo selectedEmployee, string tab, bool fromSearch = false)
        {
            InitializeComponent();
            _selectedEmployee = selectedEmployee;
            BindingContext = new ManageEmployeeViewModel(_selectedEmployee, tab, fromSearch);
            _vm = (ManageEmployeeViewModel)BindingContext;
            // A null part formats as empty, so FirstName " Ann " with LastName null gives "Ann "
            // with a trailing space.
            _vm.NameFormatted = $"{_selectedEmployee.FirstName?.Trim()} {_selectedEmployee.LastName?.Trim()}";
            // Handlers are attached before LoadData so that any load event it raises reaches this
            // page.
            _vm.LoadSummaryView += LoadSummaryView;
            _vm.LoadTimeCardView += LoadTimeCardView;
            _vm.LoadTimeOffView += LoadTimeOffView;
            _vm.LoadData();

            LoadUIControls();
        }

        // PRIVATE FUNCTIONS
        private void LoadUIControls()
        {
            // The title is set only on iOS.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
                vwManageEmployee.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
        }

        private void LoadSummaryView(object sender, System.EventArgs e)
        {
            // Without the privilege or the response data nothing is added and the loaded flag
            // stays false, so a later event can still build the tab.
            if (_vm.HasManageEmployee && _vm.HasResponseData)
            {
                // A repeated event with no refresh requested does nothing, so the tab keeps its
                // existing view.
                if (!SummaryViewLoaded || Util.Instance.RefreshSummaryTab)
                {
                    var summaryView = new ManageEmployeeSummaryView(_vm.Employee, _vm.ManagerPrivileges);
                    // On refresh the first child is removed before the new view is added, so the
                    // layout holds one summary view, and the flag is cleared so the next event
                    // does not rebuild again.
                    if (Util.Instance.RefreshSummaryTab)
                    {
                        // remove old view
                        if (slSummary.Children.Any())
                            slSummary.Children.RemoveAt(0);
                        Util.Instance.RefreshSummaryTab = false;
                    }
                    slSummary.Children.Add(summaryView);
                    SummaryViewLoaded = true;
                }
            }
        }

        private void LoadTimeCardView(object sender, System.EventArgs e)
        {
            if (_vm.HasManageTimeCard && _vm.HasResponseData)
            {
                if (!TimeCardViewLoaded || Util.Instance.RefreshManagerTimeCard)
                {
                    // The time card view gets the employee's name and uid plus the manager's
                    // approval privilege.
                    var timeCard = new TimeCardInfo
                    {
                        FirstName = _vm.Employee.FirstName,
                        LastName = _vm.Employee.LastName,
                        EmployeeUid = _vm.Employee.EmployeeUid,
                        HasApproveTimeCard = _vm.ManagerPrivileges.HasApproveTimeCard
                    };

                    var timeCardView = new ManageEmployeeTimeCardView(timeCard);
                    if (Util.Instance.RefreshManagerTimeCard)
                    {
                        if (slTimeCard.Children.Any())
                            // remove old timecard
                            slTimeCard.Children.RemoveAt(0);
                        Util.Instance.RefreshManagerTimeCard = false;
                    }
                    slTimeCard.Children.Add(timeCardView);
                    TimeCardViewLoaded = true;
                }
            }
        }

        /// <summary>
        /// hasRecordedAbsence is passed through to the time off view.
        /// </summary>
        private void LoadTimeOffView(object sender, bool hasRecordedAbsence)
        {
            if (_vm.HasManageTimeOff && _vm.HasResponseData)
            {
                if (!TimeOffViewLoaded || Util.Instance.RefreshTimeOffTab)
                {
                    var timeOffView = new ManageEmployeeTimeOffView(_vm.EmployeeRequests, _vm.Employee, _vm.ManagerPrivileges.HasApproveTimeOff, hasRecordedAbsence);
                    if (Util.Instance.RefreshTimeOffTab)
                    {
                        if (slTimeOffs.Children.Any())
                            slTimeOffs.Children.RemoveAt(0);
                        Util.Instance.RefreshTimeOffTab = false;
                    }
                    slTimeOffs.Children.Add(timeOffView);
                    TimeOffViewLoaded = true;
                    // Clearing this after a build means the next OnAppearing passes false unless
                    // something sets it again.
                    Util.Instance.ManagerRecordedAbsence = false;
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // On return to the page, the view model is asked to raise a tab load only when that
            // tab's refresh flag is set; the handler then swaps in the new view.
            if (Util.Instance.RefreshTimeOffTab)
                _vm.LoadTimeOffView(null, Util.Instance.ManagerRecordedAbsence);
            if (Util.Instance.RefreshManagerTimeCard)
                _vm.LoadTimeCardView(null, null);
        }

        // EVENTS
        public async void MyProfileSelected(object sender, System.EventArgs e)
        {
            // After the session check, the tap lock guards against a second tap while this runs,
            // and the profile page is pushed only when the network is reachable and viewing
            // profiles is permitted.
            if (Util.Instance.HasValidSession(false))
            {
                if (this.AcquireTapLock())
                {
                    BrideLorMainApp.DisplayNetworkError();
                    if (BrideLorMainApp.IsNetworkReachable && Util.Instance.AccessPermissions.HasViewEmployeeProfile)
                    {
                        Logger.TrackEvent("User Viewed Own Profile");
                        await Navigation.PushAsync(new CustomNavigationPage(new MyProfileView(), false), false);
                    }
                }
            }
        }
    }
}
