/*
 * Sets up the manager's one-day time card page. The constructor gives each list its row template,
 * creates the view model from the day info, subscribes to its events and then sets the
 * BindingContext. Each view-model event opens a modal page through PushModal, filled from the
 * day's employee data plus the view model's current selection; PushModal checks the session and
 * the tap lock first. OnAppearing releases the tap lock and reloads the data each time the page
 * appears.
 */
using System;
using BrideLor.Models.ManagerDashboard;
using BrideLor.Models.Time;
using BrideLor.ViewModels.Time;
using BrideLor.Views.ManageEmployeeProfile;
using BrideLor.Views.ManagerDashboard;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class EmployeeTimeCardDailyDetailsView
    {
        /// <summary>
        /// Kept so the event handlers can copy employee id, names, work date and review data into
        /// the pages they open.
        /// </summary>
        private readonly TimeCardDayInfo _timeCardDayInfo;
        private readonly EmployeeTimeCardDailyDetailsViewModel _vm;

        public TapLockVars TapLockVars { get; set; }

        /// <summary>
        /// One day of an employee's time card for the manager: punches, hours, exceptions and
        /// missed-punch requests, each opening its own page.
        /// </summary>
        public EmployeeTimeCardDailyDetailsView(TimeCardDayInfo timeCardDayInfo)
        {
            _timeCardDayInfo = timeCardDayInfo;
            // The template assignments below use the list elements, so they must come after
            // InitializeComponent.
            InitializeComponent();

            // The row templates are the page's own template pieces.
            var parents = new object[] { this };
            // The DataTemplate stores the LoadDataTemplate method group and calls it once for each
            // row; each template instance gets this page as root.
            slSchedules.ItemTemplate = new DataTemplate(new PunchRangeTemplate { root = this, parentValues = parents }.LoadDataTemplate);
            slPunches.ItemTemplate = new DataTemplate(LoadPunchTemplate);
            slAddedHours.ItemTemplate = new DataTemplate(new TimeEntryTemplate { root = this, parentValues = parents }.LoadDataTemplate);
            slOtherPay.ItemTemplate = new DataTemplate(new OtherPayTemplate { root = this, parentValues = parents }.LoadDataTemplate);
            slDeptLaborCodes.ItemTemplate = new DataTemplate(CreateDepartmentTemplate);
            slEarningCodeTotals.ItemTemplate = CreateEarningHoursTemplate();
            // LoadExceptionTemplate is called twice, so the critical and non-critical lists each
            // get their own template object.
            slCriticalExceptions.ItemTemplate = LoadExceptionTemplate();
            slNonCriticalExceptions.ItemTemplate = LoadExceptionTemplate();
            slMissedPunchRequests.ItemTemplate = new DataTemplate(LoadMissedPunchRequestTemplate);

            _vm = new EmployeeTimeCardDailyDetailsViewModel(timeCardDayInfo);
            // Each handler reads the view model's selection when the event fires, not when it is
            // subscribed.
            _vm.ViewMissedPunch += (sender, e) => PushModal(new ManagerHandleMissedPunchRequestView(new MissedPunchRequestInfo
            {
                EmployeeUid = _timeCardDayInfo.EmployeeUid,
                FirstName = _timeCardDayInfo.FirstName,
                LastName = _timeCardDayInfo.LastName,
                SelectedPunch = _vm.SelectedPunchRequest
            }));
            _vm.ViewException += (sender, e) => PushModal(new ManagerAcknowledgeExceptionView(new ExceptionInfo
            {
                EmployeeUid = _timeCardDayInfo.EmployeeUid,
                FirstName = _timeCardDayInfo.FirstName,
                LastName = _timeCardDayInfo.LastName,
                SelectedException = _vm.SelectedException
            }));
            // Adding starts from the "lblPunch" option, whose text ResourceHandler looks up for
            // SelectedOption.
            _vm.AddPunchOrHours += (sender, e) => PushModal(new ManagerPunchView(new ManagerPunchViewModel(NewPunchOrHoursInfo("lblPunch"))));
            _vm.EditPunch += (sender, e) =>
            {
                var info = NewPunchOrHoursInfo("lblPunch");
                var punch = _vm.SelectedPunch;
                info.IsEdit = true;
                info.PunchPair = punch;
                info.IsInPunch = punch.InPunchIsEdited;
                info.IsOutPunch = punch.OutPunchIsEdited;
                // An edited in punch takes InPunchDateTime; in every other case, including when
                // neither side is edited, OutPunchDateTime is used.
                info.OriginalDateTime = punch.InPunchIsEdited ? punch.InPunchDateTime : punch.OutPunchDateTime;
                PushModal(new ManagerPunchView(new ManagerPunchViewModel(info)));
            };
            _vm.EditHours += (sender, e) =>
            {
                // Editing hours uses the "lblHours" option and carries the selected hours entry
                // instead of a punch pair.
                var info = NewPunchOrHoursInfo("lblHours");
                info.IsEdit = true;
                info.SelectedHour = _vm.SelectedHours;
                PushModal(new ManagerPunchView(new ManagerPunchViewModel(info)));
            };
            BindingContext = _vm;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Releasing before the load lets taps open pages again once the page is back in view
            // after a modal page.
            this.ReleaseTapLock();
            // This is async void, so an exception from LoadData is not caught here.
            await _vm.LoadData();
        }

        private PunchOrHoursInfo NewPunchOrHoursInfo(string optionKey)
        {
            return new PunchOrHoursInfo
            {
                EmployeeUid = _timeCardDayInfo.EmployeeUid,
                FirstName = _timeCardDayInfo.FirstName,
                LastName = _timeCardDayInfo.LastName,
                WorkDate = _timeCardDayInfo.WorkDate,
                PayPeriodReviewData = _timeCardDayInfo.PayPeriodReviewData,
                SelectedOption = ResourceHandler.GetPropertyValue(optionKey)
            };
        }

        private async void PushModal(Page page)
        {
            // Without a valid session nothing opens, and a false AcquireTapLock result stops a
            // second page from being pushed.
            if (!Util.Instance.HasValidSession() || !this.AcquireTapLock())
            {
                return;
            }

            try
            {
                await Navigation.PushModalAsync(page);
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                // The lock is freed here only when the push fails; after a successful push it
                // stays held until OnAppearing.
                this.ReleaseTapLock();
            }
        }
    }
}
