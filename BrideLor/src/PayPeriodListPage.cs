/*
 * View-model types for a pay period's time-card screen: a period summary holds its days and its
 * per-earning-code totals. Raw dates and nullable hour values are kept as settable properties, and
 * read-only properties turn them into display strings. Missing hours show as "0.00". Each day
 * decides whether it is today or in the future by comparing its calendar date with the local
 * clock's date on every read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace BrideLor
{
    public class TimeCardPayPeriodHourSummary
    {
        public DateTime PeriodStartDate { get; set; }
        /// <summary>
        /// Uses the current culture, not BrideLorMainApp.Language as DateFormatted does.
        /// </summary>
        public string PeriodStartDateFormatted => PeriodStartDate.ToString(@"MMM dd, yyyy");

        public DateTime PeriodEndDate { get; set; }
        public string PeriodEndDateFormatted => PeriodEndDate.ToString(@"MMM dd, yyyy");

        public IEnumerable<CurrentTimeCardHoursOneDay> Days { get; set; }

        public decimal? TotalScheduledHours { get; set; }
        public string TotalScheduledHoursFormatted => TotalScheduledHours.GetValueOrDefault().ToString("0.00");

        public decimal? TotalWorkedHours { get; set; }
        public string TotalWorkedHoursFormatted => TotalWorkedHours.GetValueOrDefault().ToString("0.00");

        public IEnumerable<WorkedHour> TotalHoursByEarningCode { get; set; }

        public DateTime? HoursWorkedLastUpdateTime { get; set; }
        /// <summary>
        /// A null update time yields a null string rather than an empty one.
        /// </summary>
        public string HoursWorkedLastUpdateTimeFormatted => HoursWorkedLastUpdateTime?.ToString("MM/dd hh:mm tt");
    }

    public class CurrentTimeCardHoursOneDay
    {
        public DateTime Date { get; set; }
        /// <summary>
        /// A culture is built from BrideLorMainApp.Language on every read.
        /// </summary>
        public string DateFormatted => Date.ToString("MMM dd, yyyy", new CultureInfo(BrideLorMainApp.Language));

        /// <summary>
        /// Uses the enum's numeric value, so Sunday is 0 and Saturday is 6.
        /// </summary>
        public int DayOfWeek => (int)Date.DayOfWeek;
        /// <summary>
        /// Gives the English enum name, not localized like DayOfWeekFormatted.
        /// </summary>
        public string DayOfWeekName => Date.DayOfWeek.ToString();

        public decimal? WorkedHours { get; set; }
        public string WorkedHoursFormatted => WorkedHours.GetValueOrDefault().ToString("0.00");

        public decimal? ScheduledHours { get; set; }
        public string ScheduledHoursFormatted => ScheduledHours.GetValueOrDefault().ToString("0.00");

        public int CriticalExceptions { get; set; }
        public int NonCriticalExceptions { get; set; }
        public bool HasCriticalException { get; set; }
        public bool HasOnlyNonCriticalException { get; set; }
        public bool HasException { get; set; }

        /// <summary>
        /// For today the result is the abbreviated day name, then " -", then the lblToday resource
        /// text; other days get only the abbreviated name.
        /// </summary>
        public string DayOfWeekFormatted =>
            (Date.Date - DateTime.Now.Date).Days == 0 ? Date.ToString("ddd", new CultureInfo(BrideLorMainApp.Language)) + string.Format("{0}{1}", " -", ResourceHandler.GetPropertyValue("lblToday")) : Date.ToString("ddd", new CultureInfo(BrideLorMainApp.Language));

        public bool IsToday => (Date.Date - DateTime.Now.Date).Days == 0;

        public bool IsFutureDay => (Date.Date - DateTime.Now.Date).Days > 0;

        /// <summary>
        /// A day after today shows its scheduled hours, while today and past days show worked
        /// hours; a null value shows as "0.00".
        /// </summary>
        public string DisplayHoursFormatted => (Date.Date - DateTime.Now.Date).Days > 0 ? ScheduledHoursFormatted : WorkedHoursFormatted;

        /// <summary>
        /// Today gets lblAsOfLastOutPunch, and a future day with more than zero scheduled hours
        /// gets lblScheduled. Past days and unscheduled future days get an empty string.
        /// </summary>
        public string HoursSubText => (Date.Date - DateTime.Now.Date).Days == 0 ? ResourceHandler.GetPropertyValue("lblAsOfLastOutPunch") : (ScheduledHours.GetValueOrDefault() > 0 && (Date.Date - DateTime.Now.Date).Days > 0) ? ResourceHandler.GetPropertyValue("lblScheduled") : string.Empty;
    }

    public class WorkedHour
    {
        public decimal Amount { get; set; }
        public string AmountFormatted => Amount.ToString("0.00");
        public string EarningCodeUid { get; set; }
        public string EarningCode { get; set; }
        public string EarningDescription { get; set; }
    }
}
