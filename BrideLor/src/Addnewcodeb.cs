/*
 * Plain data classes for a time allocation, with no constructors or logic. A TimeAllocation holds
 * lists of AllocationHour and TimeAllocationLaborCategory entries, and each AllocationHour holds
 * its own LaborHourAssociation list. Every list property starts as null until a caller assigns it.
 * Dates, totals and most identifiers are strings here.
 */
using System.Collections.Generic;

namespace BrideLor
{
  
    public class TimeAllocation
    {
        public int ClientId { get; set; }
        public string EmployeeUid { get; set; }
        public string DepartmentUid { get; set; }
        public string DepartmentName { get; set; }
        public List<string> JobCategoryItemIds { get; set; }
        /// <summary>
        /// The property has the same name as its element type, so inside this class that name
        /// refers to the property, not the type.
        /// </summary>
        public List<TimeAllocationLaborCategory> TimeAllocationLaborCategory { get; set; }
        /// <summary>
        /// Start and end are plain strings; nothing here parses or orders them.
        /// </summary>
        public string StartDateTime { get; set; }
        public string EndDateTime { get; set; }
        public List<AllocationHour> AllocationHours { get; set; }
        public string GroupId { get; set; }
        /// <summary>
        /// The double and PayPeriodTotalHoursString are set separately; nothing here keeps them
        /// matched.
        /// </summary>
        public double PayPeriodTotalHours { get; set; }
        public bool DisplayHhMm { get; set; }
        public bool HourAddedFromTimeCard { get; set; }
        public string PayPeriodTotalHoursString { get; set; }
    }

    public class AllocationHour
    {
        public int ClientId { get; set; }
        public string EmployeeUid { get; set; }
        public string DepartmentUid { get; set; }
        public string EarningCodeUid { get; set; }
        public string StartDateTime { get; set; }
        public string DisplayDate { get; set; }
        public bool CanBeProcessed { get; set; }
        public bool IsEdited { get; set; }
        public bool DisplayHhMm { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// Total is a string here, unlike the double totals in the timesheet model classes.
        /// </summary>
        public string Total { get; set; }
        public string TotalString { get; set; }
        public List<string> AllocationAssociatedHourIds { get; set; }
        public List<LaborHourAssociation> LaborHourAssociations { get; set; }
        public string HourId { get; set; }
        public string EndDateTime { get; set; }
    }

    public class LaborHourAssociation
    {
        public string LaborCategoryId { get; set; }
        public string LaborCategoryItemId { get; set; }
        public string LaborCategoryItemName { get; set; }
        public int ClientId { get; set; }
        /// <summary>
        /// EmployeeUid is a long here but a string in TimeAllocation and AllocationHour, so copying
        /// it between them needs a conversion.
        /// </summary>
        public long EmployeeUid { get; set; }
    }

    public class TimeAllocationLaborCategory
    {
        public string LaborCategoryId { get; set; }
        public string LaborCategoryItemId { get; set; }
        public int ClientId { get; set; }
        public long EmployeeUid { get; set; }
        public string Name { get; set; }
        public string LaborCode { get; set; }
    }
}
