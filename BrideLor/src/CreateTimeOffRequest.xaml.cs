/*
 * Page that builds a time-off request from a date range and submits it through
 * `TimeOffRequestViewModel`. The date handlers clear `slPTODates` and refill it with one row per
 * day through `AddNewDate`, up to 14 days. `SubmitTimeOffRequest` reads those rows back into
 * `NewTimeOffRequestV1.Days`. In TOD mode every row gets the same share of the total typed into
 * `entryTotalHours`; otherwise each row uses its own time picker. Each row's date label is
 * formatted and later parsed with the culture from `BrideLorMainApp.Language`, so both sides must
 * keep using that culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using FFImageLoading.Forms;
using Newtonsoft.Json;
using BrideLor.Models.TimeOff;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreateTimeOffRequest : ContentPage
    {
        /// <summary>
        /// Most characters `OnHoursTextChanged` lets `entryTotalHours` hold.
        /// </summary>
        private const int _maxHoursLength = 6;
        /// <summary>
        /// Sentinel placed in `Hours` by `GetTODRequestHoursPerDay` when the total is not a number.
        /// A real result is never negative, so it cannot collide with one.
        /// </summary>
        private const int _invalidHours = -1;
        /// <summary>
        /// Sentinel placed in `Hours` when the per-day share exceeds 24 hours.
        /// </summary>
        private const int _invalidHoursPerDay = -2;

        private TimeOffRequestViewModel _timeOffRequestViewModel;
        private readonly IActivityIndicator _activityIndicator;
        private readonly IToast _toastInterface;
        /// <summary>
        /// Per-day share computed once per submit in TOD mode and then copied into every day of the
        /// request.
        /// </summary>
        private TimeOffRequestDayV1 _day;
        private bool _menuRequest;
        private readonly DateTime _defaultDate;

        public int TotalHours { get; set; }

        public CreateTimeOffRequest(bool menuRequest = true, DateTime? defaultDate = null)
        {
            // With no date passed in, the current local date and time is used.
            _defaultDate = !defaultDate.HasValue ? DateTime.Now : Convert.ToDateTime(defaultDate);
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            _toastInterface = DependencyService.Get<IToast>();
            _menuRequest = menuRequest;
            _timeOffRequestViewModel = new TimeOffRequestViewModel();
            // The XAML controls must exist before `LoadUIControls` runs, so `InitializeComponent`
            // comes first.
            InitializeComponent();
            LoadUIControls();
        }

        /// <summary>
        /// Checks run in this order: TOD total, then building the days, then the zero-time check,
        /// then the empty-days check. Each early exit hides the activity indicator itself, because
        /// those exits happen before the try block.
        /// </summary>
        private async void SubmitTimeOffRequest(object sender, EventArgs args)
        {
            _activityIndicator?.ShowActivityIndicator();

            var newRequest = new NewTimeOffRequestV1();

            // The benefit code is the text of the selected policy item.
            newRequest.BenefitCode = ptoPolicies.Items[ptoPolicies.SelectedIndex];
            newRequest.ClientId = Util.Instance.SelectedClient.ClientId;
            newRequest.EmployeeId = (int)Util.Instance.SelectedClient.EmployeeUid;
            // An empty note is sent as null; otherwise it is trimmed.
            newRequest.Comment = string.IsNullOrEmpty(NoteEditor.Text) ? null : NoteEditor.Text.Trim();
            newRequest.Days = new List<TimeOffRequestDayV1>();

            // Requiring at least one row also keeps the division in `GetTODRequestHoursPerDay`
            // from dividing by zero.
            if (_timeOffRequestViewModel.IsTOD && slPTODates.Children.Count >= 1)
            {
                _day = GetTODRequestHoursPerDay(slPTODates.Children.Count);

                if (_day.Hours == _invalidHours)
                {
                    _activityIndicator?.HideActivityIndicator();
                    AlertsHelper.DisplayAlertWithDictionaryData("Error", "InvalidHoursInRequest", "AlertOk", null);
                    return;
                }

                if (_day.Hours == _invalidHoursPerDay)
                {
                    _activityIndicator?.HideActivityIndicator();
                    AlertsHelper.DisplayAlertWithDictionaryData("Error", "InvalidHoursPerDayInRequest", "AlertOk", null);
                    return;
                }
            }

            // Each child of `slPTODates` is one requested day, built by `AddNewDate`.
            foreach (var child in slPTODates.Children)
            {
                var date = child.FindByName<Label>("lblDate");
                var time = child.FindByName<CustomTimePicker>("hoursMinsPicker");
                var newDate = new TimeOffRequestDayV1();

                // Parsed with the same culture that `AddNewDate` used to format the label.
                newDate.Date = Convert.ToDateTime(date.Text, new CultureInfo(BrideLorMainApp.Language));

                if (_timeOffRequestViewModel.IsTOD && slPTODates.Children.Count >= 1)
                {
                    newDate.Hours = _day.Hours;
                    newDate.Minutes = _day.Minutes;
                }
                else
                {
                    newDate.Hours = time.Time.Hours;
                    newDate.Minutes = time.Time.Minutes;
                }

                // Every day is sent as a whole day.
                newDate.IsPartial = false;

                newRequest.Days.Add(newDate);
            }

            // Outside TOD mode, only the first day is checked for zero time. For example, rows of
            // 0:00 and 8:00 are rejected, while rows of 8:00 and 0:00 pass.
            if (!_timeOffRequestViewModel.IsTOD && newRequest != null && newRequest.Days != null &&
                newRequest.Days.Count >= 1 && newRequest.Days.FirstOrDefault().Hours == 0 && newRequest.Days.FirstOrDefault().Minutes == 0)
            {
                _activityIndicator?.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "NoHoursInRequest", "AlertOk", null);
                return;
            }

            // The request is stored on the view model before its submit method runs; that method
            // takes no arguments.
            _timeOffRequestViewModel.TimeOffRequest = newRequest;
           
            try
            {

                if (newRequest.Days.Any())
                {
                    var response = await _timeOffRequestViewModel.SubmitTimeOffRequest();
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        _activityIndicator?.HideActivityIndicator();
                        // Marks the calendar as dirty after a successful submit.
                        Util.Instance.IsCalendarDirty = true;

                        // Only a page opened from the menu publishes the new request to the menu's
                        // listener.
                        if (_menuRequest)
                        {
                            MessagingCenter.Send<string, NewTimeOffRequestV1>("RefreshTimeOffRequestsMenu",
                                "RefreshMenu", newRequest);
                        }

                        // Navigates back first and then shows the success toast.
                        OnBackButtonPressed();

                        _toastInterface.ShowToast(ResourceHandler.GetControlValue("toastRequestPTO"), true, true);
                    }
                    else
                    {
                        _activityIndicator?.HideActivityIndicator();
                        // A response other than OK has its body read and passed to `HandleError`.
                        var res = await response.Content.ReadAsStringAsync();
                        HandleError(res);
                    }
                }
                else
                {
                    _activityIndicator?.HideActivityIndicator();
                    AlertsHelper.DisplayAlertWithDictionaryData("Error", "NoDatesInRequest", "AlertOk", null);
                }
            }
            catch (AppNetworkError error)
            {
                Logger.ReportException(error);
                _activityIndicator?.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk", null);
            }
            catch (Exception error)
            {
                Logger.ReportException(error);
                _activityIndicator?.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk", null);
            }
            finally
            {
                Logger.TrackEvent("User Requested TimeOff");
            }
        }

        /// <summary>
        /// Rebuilds the rows for the inclusive range. For example, the 1st to the 3rd gives 2 + 1 =
        /// 3 rows. A range longer than 14 days resets both pickers to today and shows one row. A
        /// from-date after the to-date moves the to-date forward to match it.
        /// </summary>
        private void FromDateChanged(object sender, EventArgs args)
        {
            slPTODates.Children.Clear();
            // Resets the running total that `AddNewDate` parses and adds to.
            lblTotalHoursData.Text = "0 hrs";
            var currentDate = fromDatePicker.Date;
            var finalDate = toDatePicker.Date;
            if (currentDate <= finalDate)
            {
                var daysInRequest = ((finalDate - currentDate).TotalDays) + 1;
                if (daysInRequest <= 14)
                {
                    while (currentDate <= finalDate)
                    {
                        AddNewDate(currentDate);
                        currentDate = currentDate.AddDays(1);
                    }
                }
                else
                {
                    fromDatePicker.Date = toDatePicker.Date = DateTime.Now.Date;
                    AddNewDate(fromDatePicker.Date);
                    AlertsHelper.DisplayAlertWithDictionaryData("Error", "InvalidDaysInRequest", "AlertOk", null);
                }
            }
            else
            {
                toDatePicker.Date = currentDate;
                AddNewDate(currentDate);
            }
        }

        /// <summary>
        /// Mirrors `FromDateChanged`, except that a to-date before the from-date pulls the
        /// from-date back to match it.
        /// </summary>
        private void ToDateChanged(object sender, EventArgs args)
        {
            slPTODates.Children.Clear();
            lblTotalHoursData.Text = "0 hrs";
            var currentDate = fromDatePicker.Date;
            var finalDate = toDatePicker.Date;
            if (currentDate <= finalDate)
            {
                var daysInRequest = ((finalDate - currentDate).TotalDays) + 1;
                if (daysInRequest <= 14)
                {
                    while (currentDate <= finalDate)
                    {
                        AddNewDate(currentDate);
                        currentDate = currentDate.AddDays(1);
                    }
                }
                else
                {
                    fromDatePicker.Date = toDatePicker.Date = DateTime.Now.Date;
                    AddNewDate(fromDatePicker.Date);
                    AlertsHelper.DisplayAlertWithDictionaryData("Error", "InvalidDaysInRequest", "AlertOk", null);
                }
            }
            else
            {
                fromDatePicker.Date = finalDate;
                AddNewDate(finalDate);
            }
        }

        /// <summary>
        /// Adds one row for the given date, built as a `RequestTimeOffPicker`. In
        /// time-off-management mode the row defaults to 8 hours and the running total rises by 8.
        /// In TOD mode the row shows only the date. When neither mode is set, no row is added.
        /// </summary>
        private void AddNewDate(DateTime date)
        {
            var days = ResourceHandler.GetControlValue("lblDays");
            decimal totalTime;

            const decimal hoursPerSchedule = 8;
            
            totalTime = 0;

            // Number of rows present before this one is added.
            var numberOfDays = slPTODates.Children.Count;

            var datePickerLayout = new RequestTimeOffPicker
            {
                IsTOD = _timeOffRequestViewModel.IsTOD
            };
            
            var lblDate = datePickerLayout.FindByName<Label>("lblDate");
            var timeOnlyPicker = datePickerLayout.FindByName<CustomTimePicker>("hoursMinsPicker");
            var lblAllDayPicker = datePickerLayout.FindByName<Label>("lblAllDay");
            
            if (_timeOffRequestViewModel.IsTimeOffManagement)
            {
                // Recovers the running total by stripping the label's text. Example: "16:00  hrs"
                // becomes "16  hrs", then "16 ", and after trimming the number 16. The reset text
                // "0 hrs" gives 0.
                totalTime = Convert.ToInt32(lblTotalHoursData.Text.Replace(":00", "").Replace(" hrs", "").Replace(" mins", "")
                                .Replace(days, "").TrimEnd());

                lblDate.Text = date.ToString("dddd, MMM dd, yyyy", new CultureInfo(BrideLorMainApp.Language));

                if (numberOfDays > 0)
                {
                    var previousPicker = slPTODates.Children[slPTODates.Children.Count - 1];
                }
                    
                // Each new day defaults to a full 8-hour schedule.
                timeOnlyPicker.Time = new TimeSpan((int)hoursPerSchedule, 0, 0);
                slPTODates.Children.Add(datePickerLayout);

                totalTime = totalTime + (decimal) hoursPerSchedule;

                // Writes the new total, for example 16 + 8 gives "24:00  hrs", in the shape the
                // parsing above expects.
                lblTotalHoursData.Text = string.Format("{0}:00 {1}", totalTime.ToString(), " hrs");
            }
            else if (_timeOffRequestViewModel.IsTOD)
            {
                lblDate.Text = date.ToString("dddd, MMM dd, yyyy", new CultureInfo(BrideLorMainApp.Language));
                // TOD rows hide the time picker and the all-day label because their hours come
                // from `entryTotalHours`.
                timeOnlyPicker.IsVisible = false;
                lblAllDayPicker.IsVisible = false;
                slPTODates.Children.Add(datePickerLayout);
            }
        }

        /// <summary>
        /// The optional parameters let this method serve as a XAML event handler or be called
        /// directly.
        /// </summary>
        public void ClosePage(object sender = null, EventArgs args = null)
        {
            OnBackButtonPressed();
        }

        /// <summary>
        /// The body is nested JSON: the outer `ApiErrorResponse` carries an `ExceptionMessage`
        /// string that is itself JSON for `TimeOffErrorMessage`. The `Value` of the first `Source`
        /// entry is shown as is; when it is null or there are no entries, the generic error is
        /// shown instead.
        /// </summary>
        private void HandleError(string errorMessage)
        {
            var jsonData = JsonConvert.DeserializeObject<ApiErrorResponse>(errorMessage);
            var details = JsonConvert.DeserializeObject<TimeOffErrorMessage>(jsonData.ExceptionMessage);
            if (details != null && details.Source != null && details.Source.Count > 0)
            {
                if (details.Source.FirstOrDefault().Value != null)
                {
                    AlertsHelper.DisplayAlert(ResourceHandler.GetControlValue("Error"), 
                        details.Source.FirstOrDefault().Value,
                        ResourceHandler.GetControlValue("AlertOk"), null);
                    return;
                }
            }

            AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk", null);
        }

        /// <summary>
        /// Splits the typed total evenly across `totalDays`. Example: 10 hours over 4 days is 2.5,
        /// which gives 2 hours 30 minutes per day. Text that is not a number returns
        /// `_invalidHours`, and a share over 24 returns `_invalidHoursPerDay`. Exactly 24 is
        /// allowed, and a zero or negative share gives 0 hours 0 minutes.
        /// </summary>
        private TimeOffRequestDayV1 GetTODRequestHoursPerDay(int totalDays)
        {
            var totalHours = entryTotalHours.Text;
            var newDate = new TimeOffRequestDayV1();
            decimal numericHours;

            // Parses with the current culture.
            if (!decimal.TryParse(totalHours, out numericHours))
            {
                newDate.Hours = _invalidHours;
                return newDate;
            }

            var hoursPerDay = numericHours / totalDays;

            if (hoursPerDay > 0)
            {
                if (hoursPerDay > 24)
                {
                    newDate.Hours = _invalidHoursPerDay;
                    return newDate;
                }

                newDate.Hours = Convert.ToInt32(Math.Floor(hoursPerDay));
                // The fractional hour becomes minutes, rounded by `Convert.ToInt32`. Example: 1
                // hour over 3 days gives 0.333…, times 60 is 20 minutes.
                newDate.Minutes = hoursPerDay % 1 > 0 ? Convert.ToInt32(hoursPerDay % 1 * 60) : 0;
            }
            else
            {
                newDate.Hours = 0;
                newDate.Minutes = hoursPerDay > 0 ? Convert.ToInt32(hoursPerDay * 60) : 0;
            }

            return newDate;
        }

        /// <summary>
        /// Keeps the entry to `_maxHoursLength` characters and sets the unit label to match the
        /// text.
        /// </summary>
        private void OnHoursTextChanged(object sender, EventArgs e)
        {
            var hoursText = entryTotalHours.Text;
            if (hoursText.Length > _maxHoursLength)
            {
                // remove the last character entered
                hoursText = hoursText.Remove(hoursText.Length - 1);

                // Writing the shortened text back raises this handler again with the new value.
                entryTotalHours.Text = hoursText;
            }

            // Only the exact text "1" gets the singular label, so "1.0" shows the plural.
            lblHours.Text = hoursText.Equals("1")
                ? ResourceHandler.GetPropertyValue("lblHour")
                : ResourceHandler.GetPropertyValue("lblHours");
        }
    }
}
