/*
 * Code-behind for a Xamarin.Forms page where a user creates or edits a time-off request by
 * choosing a type, a from date, a to date and per-day hours. The constructor builds the view model
 * and fills the type picker in one of two ways, depending on Feature. For TimeOff it fills the
 * picker right away from the shared accruals in Util.Instance. For any other feature it waits for
 * the view model's AccrualsLoaded event. Picker, date and time handlers write the user's choices
 * into the view model and recompute NewBalance as AvailableBalance minus TotalHours, and flags in
 * Util.Instance tell the calling pages whether to reload when this page closes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using BrideLor.Helpers;
using BrideLor.Models;
using BrideLor.Models.TimeOff;
using BrideLor.ViewModels.NewTimeOff;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewRequestTimeOff : ContentPage
    {
        /// <summary>
        /// The page's binding context, which every handler reads and writes.
        /// </summary>
        private NewRequestTimeOffViewModel _vm;
        
	    /// <summary>
	    /// The type picker's items: either the BenefitCode of each balance in balance order, or a
	    /// single "lblSelectOne" placeholder. The handlers rely on picker index N matching
	    /// Balances[N].
	    /// </summary>
	    private List<string> _timeOffTypes;
        private readonly IToast _toastInterface;
        /// <summary>
        /// Feature selects where the accruals come from, and FromDate seeds the date pickers for a
        /// new request.
        /// </summary>
        private NewRequestTimeOffParams _newRequestTimeOffParams;

        public NewRequestTimeOff(NewRequestTimeOffParams newRequestTimeOffParams)
        {
            InitializeComponent();
            slTimeOffHours.ItemTemplate = DayTemplate();

            _newRequestTimeOffParams = newRequestTimeOffParams;
            BindingContext = _vm = new NewRequestTimeOffViewModel(newRequestTimeOffParams);
            
            // With TimeOff the accruals are already held by Util.Instance, so the pickers are
            // filled at once. Otherwise LoadAccrualDetails fills them when the view model raises
            // AccrualsLoaded.
            if(_newRequestTimeOffParams.Feature == AppConstants.AppFeature.TimeOff)
            {
                LoadUIControls();
                InitializePickers();
            }
            else
            {
                _vm.AccrualsLoaded += LoadAccrualDetails;
            }
            _toastInterface = DependencyService.Get<IToast>(); 
            _vm.RequestLoaded += LoadRequestDetails;
            NavigationPage.SetHasBackButton(this, false);

            _vm.CancelClicked += GoBack;
            ModalHeader.CancelClicked += GoBack;
            _vm.ActionCompleted += GoBackAndRefresh;
            _vm.SingleDayRemaining += SetDatePickers;

            // Type changes raised by the view model also re-enable submit for a loaded existing
            // request.
            _vm.TimeOffTypeChanged += (sender, args) =>
            {
                SetSubmitButtonState();
            };
        }

        /// <summary>
        /// Falls back to a single placeholder when there are no balances, so the list is never
        /// empty and InitializePickers can always read item 0.
        /// </summary>
        private void LoadUIControls()
        {
            if (Util.Instance.TimeOffAccruals.Balances == null || Util.Instance.TimeOffAccruals.Balances.Length == 0)
            {
                _timeOffTypes = new List<string>();
                _timeOffTypes.Add(ResourceHandler.GetPropertyValue("lblSelectOne"));
            }
            else
            {
                _timeOffTypes = Util.Instance.TimeOffAccruals.Balances.Select(x => x.BenefitCode).ToList();
            }

            pkrTimeOffType.ItemsSource = _timeOffTypes;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            
            // IsCurrentViewModal is raised only for the duration of the toast call and is reset
            // straight after it.
            if(Util.Instance.IsScheduleFetchFailed && _newRequestTimeOffParams.Feature == AppConstants.AppFeature.TimeOff)
            {
                Util.Instance.IsCurrentViewModal = true;
                _toastInterface.ShowToast(ResourceHandler.GetControlValue("ScheduleLoadingError"), false, true);
                Util.Instance.IsCurrentViewModal = false;
            }
        }

        private void LoadAccrualDetails(object sender, EventArgs e)
        {
            _timeOffTypes = new List<string>();
            _timeOffTypes = _vm.TimeOffAccrualsData.Balances.Select(x => x.BenefitCode).ToList();
            // As in the constructor, with no balances a single placeholder keeps index 0 valid for
            // InitializePickers.
            if (_timeOffTypes.Count == 0)
            {
                _timeOffTypes.Add(ResourceHandler.GetPropertyValue("lblSelectOne"));
            }
            pkrTimeOffType.ItemsSource = _timeOffTypes;

            InitializePickers();
        }

        /// <summary>
        /// Only new requests get default values here; an existing request is filled in by
        /// LoadRequestDetails.
        /// </summary>
        private void InitializePickers()
        {
            if(_vm.IsNewRequest)
            {
                fromDatePicker.SetValue(DatePicker.DateProperty, _newRequestTimeOffParams.FromDate);
                pkrTimeOffType.SelectedIndex = 0;
                // TimeOffType is copied straight from item 0 rather than waiting on the picker's
                // selection handler.
                _vm.TimeOffType = (string)pkrTimeOffType.ItemsSource[0];

                // The placeholder means no balances exist, so there is no benefit to attach.
                if(_vm.TimeOffType.Equals(ResourceHandler.GetPropertyValue("lblSelectOne")))
                {
                    _vm.BenefitId = string.Empty;
                }
                else
                {
                    int index = 0;
                    // Item 0 corresponds to Balances[0]. The view model's accruals are used when
                    // present (non-TimeOff features), otherwise the shared ones.
                    _vm.BenefitId = (_vm.TimeOffAccrualsData ?? Util.Instance.TimeOffAccruals).Balances[index].BenefitId;
                }

                // Keeps the to date from being chosen before the seeded from date.
                toDatePicker.SetValue(DatePicker.MinimumDateProperty, _newRequestTimeOffParams.FromDate);
                _vm.IsFromDateFocused = true;
                
            }
        }

        /// <summary>
        /// Can only switch submit on, never off, and only once an existing request has been loaded,
        /// so any edit to type, dates or note makes a loaded request submittable.
        /// </summary>
        private void SetSubmitButtonState()
        {
            if (_vm.IsExistingRequestLoaded && !_vm.IsSubmitButtonEnabled)
            {
                _vm.IsSubmitButtonEnabled = true;
            }
        }

        private void LoadRequestDetails(object sender, EventArgs e)
        {
            // The UI-thread dispatch lets the event be raised from any thread while the pickers
            // are still set safely.
            Device.BeginInvokeOnMainThread(async () =>
            {
                //prevent from date from defaulting to TODAY
                if(_vm.RequestDetails.Days[0].Date == DateTime.Now.Date)
                {
                    // A bindable property ignores a set to its current value, so moving the picker
                    // to the previous day first makes the following set a real change even when
                    // the first day is today.
                    fromDatePicker.SetValue(DatePicker.DateProperty, _vm.RequestDetails.Days[0].Date.AddDays(-1));
                }
                fromDatePicker.SetValue(DatePicker.DateProperty, _vm.RequestDetails.Days[0].Date);

                // The to date is the date of the request's last day.
                toDatePicker.SetValue(DatePicker.DateProperty, _vm.RequestDetails.Days[_vm.RequestDetails.Days.Count() - 1].Date);

                // Without balances the placeholder at index 0 is selected and the balance is zero.
                if(Util.Instance.TimeOffAccruals.Balances == null || Util.Instance.TimeOffAccruals.Balances.Length == 0)
                {
                    pkrTimeOffType.SelectedIndex = 0;
                    _vm.BenefitId = string.Empty;
                    _vm.AvailableBalance = 0;
                }
                else
                {
                    // Picker items are the BenefitCodes of Balances in the same order, so the
                    // matched index picks the same entry in both. A request whose policy has no
                    // balance selects nothing and keeps the BenefitId it was loaded with.
                    var index = Util.Instance.TimeOffAccruals.Balances.ToList()
                        .FindIndex(a => a.BenefitCode == _vm.RequestDetails.BenefitCodeFormatted);
                    pkrTimeOffType.SelectedIndex = index;
                    if (index != -1)
                    {
                        _vm.BenefitId = Util.Instance.TimeOffAccruals.Balances[index].BenefitId;
                        _vm.AvailableBalance = (double)Util.Instance.TimeOffAccruals.Balances[index].AvailableBalance;
                    }
                }

                // NewBalance is taken after the day list is rebuilt, using whatever TotalHours
                // holds at that point.
                _vm.BuildDayDisplay();
                _vm.NewBalance = _vm.AvailableBalance - _vm.TotalHours;

                _vm.IsFromDateFocused = true;
                // Setting this only after the pickers are set stops SetFromDate and SetToDate from
                // rebuilding the day list while the request is still being applied.
                _vm.IsExistingRequestLoaded = true;
				await Task.Delay(1000);
                // For the one-second delay above, timePicker_PropertyChanged still ignores Time
                // changes, so times set while the day rows are created do not recompute hours.
                _vm.BypassTimePickerRefresh = false;

            });
        }

        /// <summary>
        /// SelectedIndex is -1 when nothing is selected, for example after a failed match in
        /// LoadRequestDetails, and that case changes nothing.
        /// </summary>
        private void TimeOffTypeChanged(object sender, EventArgs e)
        {
            int index = ((Picker)sender).SelectedIndex;
            if (index != -1)
            {
                // Checking item 0 is enough: when the placeholder is present it is the only item,
                // so any valid index is 0.
                if(pkrTimeOffType.ItemsSource[0].Equals(ResourceHandler.GetPropertyValue("lblSelectOne")))
                {
                    _vm.TimeOffType = (string)pkrTimeOffType.ItemsSource[0];
                    _vm.BenefitId = string.Empty;
                    _vm.AvailableBalance = 0;
                }
                else
                {
                    _vm.TimeOffType = (string)pkrTimeOffType.ItemsSource[index];
                    
                    // The balance is read from the same source the picker items were built from,
                    // so the index lines up.
                    if(_newRequestTimeOffParams.Feature == AppConstants.AppFeature.TimeOff)
                    {
                       _vm.BenefitId = Util.Instance.TimeOffAccruals.Balances[index].BenefitId;
                       _vm.AvailableBalance = (double)Util.Instance.TimeOffAccruals.Balances[index].AvailableBalance;
                    }
                    else
                    {
                        _vm.BenefitId = _vm.TimeOffAccrualsData.Balances[index].BenefitId;
                        _vm.AvailableBalance = (double)_vm.TimeOffAccrualsData.Balances[index].AvailableBalance;
                    }
                }

                // Example: AvailableBalance 40 and TotalHours 16 give NewBalance 24.
                _vm.NewBalance = _vm.AvailableBalance - _vm.TotalHours;
                SetSubmitButtonState();
            }
        }

        private void SetFromDate(object sender, DateChangedEventArgs e)
        {
            _vm.FromDateValue = fromDatePicker.Date;
            // The date is stored both as a DateTime and as "MMM dd" text in the app's language,
            // for example "Mar 05" in English.
            _vm.FromDate = fromDatePicker.Date.ToString("MMM dd", new CultureInfo(BrideLorMainApp.Language));
            // Raising the to picker's minimum keeps the to date on or after the from date.
            toDatePicker.SetValue(DatePicker.MinimumDateProperty, fromDatePicker.Date);

            // When a range exists the days are rebuilt. If the from date has moved onto the to
            // date, the range collapses to a single day and the flag is cleared.
            if(_vm.IsToDateSelected)
            {
                if(_vm.IsNewRequest || _vm.IsExistingRequestLoaded)
                {
                    _vm.BuildDayDisplay();
                }

                if(_vm.FromDateValue.Date == _vm.ToDateValue.Date)
                {
                    _vm.IsToDateSelected = false;
                }   
            }
            else
            {
                // With no range, the to date follows the from date so that a single-day request
                // stays on one date.
                toDatePicker.SetValue(DatePicker.DateProperty, fromDatePicker.Date);
                _vm.IsToDateSelected = false;
            }

            _vm.NewBalance = _vm.AvailableBalance - _vm.TotalHours;
            _vm.IsFromDateSelected = true;
            _vm.IsFromDateFocused = true;
            SetSubmitButtonState();
        }

        private void SetToDate(object sender, DateChangedEventArgs e)
        {
            _vm.ToDateValue = toDatePicker.Date;
            // True only when the to date is strictly later. From the 3rd to the 5th is 2 days,
            // which is true; the same day gives 0 days, which is false.
            _vm.IsToDateSelected = (_vm.ToDateValue.Date - _vm.FromDateValue.Date).Days > 0 ? true : false;

            if(slTimeOffHours.Children.Any())
            {
                // Old day rows are removed before the list is rebuilt.
                slTimeOffHours.Children.Clear();
            }
            _vm.IsDayListDisplayed = true;

            _vm.IsFromDateFocused = false;
            // Before an existing request has loaded, date changes do not build days;
            // LoadRequestDetails builds them once itself.
            if(_vm.IsNewRequest || _vm.IsExistingRequestLoaded)
            {
                _vm.BuildDayDisplay();
            }
            _vm.NewBalance = _vm.AvailableBalance - _vm.TotalHours;
            SetSubmitButtonState();
        }

        private void ChangeFromDatePickerFocus(object sender, EventArgs e)
        {
            // Nothing happens while the session is not valid.
            if (!Util.Instance.HasValidSession(false))
                return;

            Device.BeginInvokeOnMainThread(() =>
            {
                // Unfocusing first lets Focus reopen the picker even when it is already focused.
                if (fromDatePicker.IsFocused)
                {
                    fromDatePicker.Unfocus();
                }

                fromDatePicker.Focus();
                _vm.IsFromDateFocused = true;
            });
        }

        private void ChangeToDatePickerFocus(object sender, EventArgs e)
        {
            // Nothing happens while the session is not valid; otherwise this mirrors the from-date
            // handler, but it clears IsFromDateFocused.
            if (!Util.Instance.HasValidSession(false))
                return;

            Device.BeginInvokeOnMainThread(() =>
            {
                if (toDatePicker.IsFocused)
                {
                    toDatePicker.Unfocus();
                }

                toDatePicker.Focus();
                _vm.IsFromDateFocused = false;
            });
        }

        private void ChangeTimeOffTypePickerFocus(object sender, EventArgs e)
        {
            // Nothing happens while the session is not valid; otherwise the picker is refocused
            // the same way as the date pickers.
            if (!Util.Instance.HasValidSession(false))
                return;

            Device.BeginInvokeOnMainThread(() =>
            {
                if(pkrTimeOffType.IsFocused)
                {
                    pkrTimeOffType.Unfocus();
                }

                pkrTimeOffType.Focus();
            });
        }
        
        /// <summary>
        /// Closes the page without asking the calling pages to reload.
        /// </summary>
        private void GoBack(object sender, EventArgs e)
        {
            Util.Instance.RefreshNewTimeOffView = false;
            Util.Instance.IsCalendarDirty = false;
            OnBackButtonPressed();
        }

        /// <summary>
        /// Sets the reload flags for the calling pages, closes the page, and then shows a toast.
        /// The toast is chosen from the action name passed as sender; a sender that is not one of
        /// these strings shows no toast.
        /// </summary>
        private void GoBackAndRefresh(object sender, EventArgs e)
        {
            Util.Instance.RefreshNewTimeOffView = true;
            Util.Instance.RefreshTimeOffTab = true;
            Util.Instance.IsCalendarDirty = true;
            OnBackButtonPressed();

            string action = sender as string;
            switch(action)
            {
                case "Add":
                    _toastInterface.ShowToast(ResourceHandler.GetControlValue("toastRequestPTO"), true, true);
                    break;
                case "Update":
                    _toastInterface.ShowToast(ResourceHandler.GetControlValue("UpdatedPTO"), true, true);
                    break;
                case "Delete":
                    _toastInterface.ShowToast(ResourceHandler.GetControlValue("toastDeletePTO"), true, true);
                    break;
            }
        }

        private void OnHoursChanged(object sender, EventArgs e)
        {
            var hoursTodecimal = sender as Entry;
            NumericValueValidator.FormatValue(hoursTodecimal, 2, 2);
        }

        private void OnHoursFocused(object sender, EventArgs e)
        {
            // Focusing an hours entry clears that day's Hours so a new value starts from zero. The
            // entry's binding context must be a TimeOffRequestDay.
            var hoursTodecimal = (TimeOffRequestDay)((sender as Entry).BindingContext);
            hoursTodecimal.Hours = decimal.Zero;
        }

        private void SetDatePickers(object sender, EventArgs e)
        {
            fromDatePicker.SetValue(DatePicker.DateProperty, _vm.RequestedDate);
            toDatePicker.SetValue(DatePicker.DateProperty, _vm.RequestedDate);
            // DeletedDate is cleared only after both pickers have moved to RequestedDate.
            _vm.DeletedDate = null;
        }

        private void NoteChanged(object sender, TextChangedEventArgs e)
        {
            SetSubmitButtonState();
        }
        
        private void timePicker_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only changes to the Time property are handled; every other property notification
            // returns here.
            if(e.PropertyName != "Time")
                return;
			
			if(_vm.BypassTimePickerRefresh == true)
			{
                return;
            }

            var timeOffRequestDay = (TimeOffRequestDay)(sender as TimePicker).BindingContext;
            if(timeOffRequestDay != null)
            {
                // IsPartial must have a value here; only partial days get their hours computed
                // from the pickers.
                if(timeOffRequestDay.IsPartial.Value)
                {
                    //Calculate Hours in this day
                    if(timeOffRequestDay.EndTimeSpan > timeOffRequestDay.StartTimeSpan)
                    {
                        // Example: 09:00 to 13:30 gives 4.5 hours.
                        timeOffRequestDay.Hours = (decimal)(timeOffRequestDay.Date.Add(timeOffRequestDay.EndTimeSpan) -
                            timeOffRequestDay.Date.Add(timeOffRequestDay.StartTimeSpan)).TotalHours;
                    }
                    else
                    {
                        // An end time not after the start is read as the next day. For example,
                        // 22:00 to 06:00 gives 8 hours, and equal times give 24.
                        timeOffRequestDay.Hours = (decimal)(timeOffRequestDay.Date.AddDays(1).Add(timeOffRequestDay.EndTimeSpan) -
                            timeOffRequestDay.Date.Add(timeOffRequestDay.StartTimeSpan)).TotalHours;
                    }

                    // The counter is only ever 0 or 1, and a failed ValidateHours disables submit
                    // below.
                    var failedHoursValidation = 0;
                    if(!timeOffRequestDay.ValidateHours())
                    {
                        failedHoursValidation++;
                    }

                    //Get Impacted Schedules
                    if(timeOffRequestDay.Schedules.Any() && _newRequestTimeOffParams.Feature == AppConstants.AppFeature.ManageTimeOff)
                    {
                        // Midnight of the day is the base for both the time-off interval and every
                        // schedule interval, and both wrap past midnight the same way.
                        DateTime dummyDate = new DateTime(timeOffRequestDay.Date.Year, timeOffRequestDay.Date.Month,
                            timeOffRequestDay.Date.Day, 0, 0, 0);

                        DateTime TimeOffStartTime;
                        DateTime TimeOffEndTime;
                        if (timeOffRequestDay.EndTimeSpan > timeOffRequestDay.StartTimeSpan)
                        {
                            TimeOffStartTime = dummyDate.Add(timeOffRequestDay.StartTimeSpan);
                            TimeOffEndTime = dummyDate.Add(timeOffRequestDay.EndTimeSpan);
                        }
                        else
                        {
                            TimeOffStartTime = dummyDate.Add(timeOffRequestDay.StartTimeSpan);
                            TimeOffEndTime = dummyDate.AddDays(1).Add(timeOffRequestDay.EndTimeSpan);
                        }

                        // Each schedule is first marked impacted, then cleared when the two
                        // intervals do not overlap. Touching edges do not count as overlap: time
                        // off 09:00–12:00 and a schedule 12:00–17:00 leave the schedule not
                        // impacted.
                        foreach(var schedule in timeOffRequestDay.Schedules)
                        {
                            schedule.IsImpactedByTimeOff = true;
                            var scheduleStartTime = DateTimeHelper.GetTimeSpan(schedule.StartTime, true);
                            var scheduleEndTime = DateTimeHelper.GetTimeSpan(schedule.EndTime, false);

                            DateTime convertedScheduleStart, convertedScheduleEnd;
                            if(scheduleEndTime > scheduleStartTime)
                            {
                                convertedScheduleStart = dummyDate.Add(scheduleStartTime);
                                convertedScheduleEnd = dummyDate.Add(scheduleEndTime);
                            }
                            else
                            {
                                convertedScheduleStart = dummyDate.Add(scheduleStartTime);
                                convertedScheduleEnd = dummyDate.AddDays(1).Add(scheduleEndTime);
                            }

                            if(TimeOffEndTime <= convertedScheduleStart || TimeOffStartTime >= convertedScheduleEnd)
                            {
                                schedule.IsImpactedByTimeOff = false;
                            }
                        }
                    }

                    _vm.CheckForConflictsAcrossRequest();
                    _vm.IsSubmitButtonEnabled = (failedHoursValidation > 0) ? false : true;
                    // Hours are summed across all days of the request, not just this one, then
                    // converted to double.
                    _vm.TotalHours = (double)_vm.TimeOffDays.Sum(x => x.Hours);
                    _vm.NewBalance = _vm.AvailableBalance - _vm.TotalHours;
                }
            }

            if(timeOffRequestDay != null)
            {
                // A full day's times are reset to its first schedule's times, or to GetTimeSpan's
                // defaults when the day has no schedule.
                if(!timeOffRequestDay.IsPartial.Value)
                {
                    if(timeOffRequestDay.Schedules.Any())
                    {
                        timeOffRequestDay.StartTimeSpan = DateTimeHelper.GetTimeSpan(timeOffRequestDay.Schedules[0].StartTime, true);
                        timeOffRequestDay.EndTimeSpan = DateTimeHelper.GetTimeSpan(timeOffRequestDay.Schedules[0].EndTime, false);
                    }
                    else
                    {
                        timeOffRequestDay.StartTimeSpan = DateTimeHelper.GetTimeSpan(null, true);
                        timeOffRequestDay.EndTimeSpan = DateTimeHelper.GetTimeSpan(null, false);
                    }
                }
            }
        }
    }
}
