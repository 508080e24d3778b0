/*
 * Plain data holders for pay period summaries, with no logic of their own. TimeSheetSummaries
 * pairs a current period with a previous one. Each TimeSheetSummary holds the period's start and
 * end dates, per-department earnings and allocation totals. Numeric totals sit beside preformatted
 * string forms and a DisplayHhMm flag, and nothing here computes those strings or keeps them
 * consistent with the numbers.
 */
using System;
using System.Collections.Generic;

namespace BrideLor
{
    public class TimeSheetSummary
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// There are no initializers, so both lists stay null until they are set.
        /// </summary>
        public List<DepartmentHourEarning> DepartmentHourEarnings { get; set; }
        public List<AllocationEarningTotal> AllocationEarningTotal { get; set; }
        public double AllocationTotal { get; set; }
        public bool DisplayHhMm { get; set; }
        public string AllocationTotalString { get; set; }
    }

    public class HourEarning
    {
        public string EarningCode { get; set; }
        public string EarningCodeDescription { get; set; }
        public double Total { get; set; }
        public int Deduction { get; set; }
        public string PayCategory { get; set; }
        public bool DisplayHhMm { get; set; }
        public string TotalString { get; set; }
    }

    public class DepartmentHourEarning
    {
        public double DepartmentCode { get; set; }
        public string DepartmentName { get; set; }
        public long DepartmentUid { get; set; }
        public string LaborCodes { get; set; }
        /// <summary>
        /// This list starts as null too; read it only after it has been populated.
        /// </summary>
        public List<HourEarning> HourEarnings { get; set; }
        public double TotalHourEarnings { get; set; }
        public string ToTotalHourEarningsString { get; set; }
        public string DepartmentLabel { get; set; }
        public string Allocation { get; set; }
        public bool DisplayHhMm { get; set; }
        public string TotalHourEarningsHHMMFormat { get; set; }
    }

    public class AllocationEarningTotal
    {
        public string EarningCode { get; set; }
        public double Total { get; set; }
        public string PayCategory { get; set; }
        public bool DisplayHhMm { get; set; }
        public string TotalString { get; set; }
    }

    public class TimeSheetSummaries
    {
        /// <summary>
        /// The view model dereferences this without a null check to build the date range and the
        /// days-left label.
        /// </summary>
        public TimeSheetSummary CurrentTimeSheetSummary { get; set; }
        /// <summary>
        /// This property may be null: the view model then shows an empty last-period date range.
        /// </summary>
        public TimeSheetSummary PreviousTimeSheetSummary { get; set; }
    }
}
