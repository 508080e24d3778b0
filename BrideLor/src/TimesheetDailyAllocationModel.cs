/*
 * Mutable data holders for a daily timesheet view. Each property is a plain get/set over a private
 * backing field, with no checks or defaults, so reference fields start as null.
 * TimeSheetDailyAllocations groups AllocationDetail entries, per-day DayTotal entries and a list
 * of unallocated Hour items with the matching totals. Each DayTotal pairs a date key with a Value
 * object that holds a numeric total, its string form and a display flag. TimeSheetDailyDisplay is
 * a flat per-date row, and TimeSheetAllocationHours extends AllocationHour with one more group id.
 */
using System.Collections.Generic;

namespace BrideLor
{
  
    /// <summary>
    /// The top-level container: its lists and totals are independent fields, and no code here
    /// derives one total from a list.
    /// </summary>
    public class TimeSheetDailyAllocations
    {
        List<AllocationDetail> allocationDetails;

        public List<AllocationDetail> AllocationDetails
        {
            get { return allocationDetails; }
            set { allocationDetails = value; }
        }
        List<DayTotal> dayTotals;

        public List<DayTotal> DayTotals
        {
            get { return dayTotals; }
            set { dayTotals = value; }
        }
        /// <summary>
        /// Unallocated hours are kept apart from the hours under each AllocationDetail.
        /// </summary>
        List<Hour> unAllocatedHours;

        public List<Hour> UnAllocatedHours
        {
            get { return unAllocatedHours; }
            set { unAllocatedHours = value; }
        }

        /// <summary>
        /// The unallocated total and PayPeriodUnallocatedTotalHoursString are separate fields, so a
        /// caller that changes one must update the other.
        /// </summary>
        double unallocatedTotalHours;

        public double UnallocatedTotalHours
        {
            get { return unallocatedTotalHours; }
            set { unallocatedTotalHours = value; }
        }
        string payPeriodUnallocatedTotalHoursString;

        public string PayPeriodUnallocatedTotalHoursString
        {
            get { return payPeriodUnallocatedTotalHoursString; }
            set { payPeriodUnallocatedTotalHoursString = value; }
        }
        bool displayHhMm;

        public bool DisplayHhMm
        {
            get { return displayHhMm; }
            set { displayHhMm = value; }
        }
        /// <summary>
        /// AllocationTotal and AllocationTotalString follow the same pattern: a double plus a
        /// string set independently.
        /// </summary>
        double allocationTotal;

        public double AllocationTotal
        {
            get { return allocationTotal; }
            set { allocationTotal = value; }
        }
        string allocationTotalString;

        public string AllocationTotalString
        {
            get { return allocationTotalString; }
            set { allocationTotalString = value; }
        }
    }

    /// <summary>
    /// This has the same fields as TimeAllocation, but its dates are DateTime and its DepartmentUid
    /// and EmployeeUid are long, so filling one from the other needs parsing. It also adds
    /// TimeAllocationId.
    /// </summary>
    public class AllocationDetail
    {
        string timeAllocationId;

        public string TimeAllocationId
        {
            get { return timeAllocationId; }
            set { timeAllocationId = value; }
        }
        int clientId;

        public int ClientId
        {
            get { return clientId; }
            set { clientId = value; }
        }
        long departmentUid;

        public long DepartmentUid
        {
            get { return departmentUid; }
            set { departmentUid = value; }
        }
        string departmentName;

        public string DepartmentName
        {
            get { return departmentName; }
            set { departmentName = value; }
        }
        long employeeUid;

        public long EmployeeUid
        {
            get { return employeeUid; }
            set { employeeUid = value; }
        }
        /// <summary>
        /// StartDateTime and EndDateTime are value types, so an unset instance holds
        /// DateTime.MinValue rather than null.
        /// </summary>
        System.DateTime startDateTime;

        public System.DateTime StartDateTime
        {
            get { return startDateTime; }
            set { startDateTime = value; }
        }
        System.DateTime endDateTime;

        public System.DateTime EndDateTime
        {
            get { return endDateTime; }
            set { endDateTime = value; }
        }
        List<string> jobCategoryItemIds;

        public List<string> JobCategoryItemIds
        {
            get { return jobCategoryItemIds; }
            set { jobCategoryItemIds = value; }
        }

        List<TimeAllocationLaborCategory> timeAllocationLaborCategory;

        public List<TimeAllocationLaborCategory> TimeAllocationLaborCategory
        {
            get { return timeAllocationLaborCategory; }
            set { timeAllocationLaborCategory = value; }
        }
        string groupId;

        public string GroupId
        {
            get { return groupId; }
            set { groupId = value; }
        }
        /// <summary>
        /// This list holds Hour items, whereas TimeAllocation.AllocationHours holds AllocationHour
        /// items.
        /// </summary>
        List<Hour> allocationHours;

        public List<Hour> AllocationHours
        {
            get { return allocationHours; }
            set { allocationHours = value; }
        }
        double payPeriodTotalHours;

        public double PayPeriodTotalHours
        {
            get { return payPeriodTotalHours; }
            set { payPeriodTotalHours = value; }
        }
        bool displayHhMm;

        public bool DisplayHhMm
        {
            get { return displayHhMm; }
            set { displayHhMm = value; }
        }
        bool hourAddedFromTimeCard;

        public bool HourAddedFromTimeCard
        {
            get { return hourAddedFromTimeCard; }
            set { hourAddedFromTimeCard = value; }
        }
        string payPeriodTotalHoursString;

        public string PayPeriodTotalHoursString
        {
            get { return payPeriodTotalHoursString; }
            set { payPeriodTotalHoursString = value; }
        }
    }

    /// <summary>
    /// A date key paired with a Value, the same shape as one dictionary entry keyed by date.
    /// </summary>
    public class DayTotal
    {
        System.DateTime key;

        public System.DateTime Key
        {
            get { return key; }
            set { key = value; }
        }
        /// <summary>
        /// The field, its property and the class share the name Value, so inside this class the
        /// bare name refers to the property or field depending on context.
        /// </summary>
        Value value;

        public Value Value
        {
            get { return this.value; }
            // this.value is needed because the setter's implicit value parameter hides the field
            // of the same name; without it the assignment would only set the parameter to itself.
            set { this.value = value; }
        }

    }

    /// <summary>
    /// Total, TotalString and DisplayHhMm are separate fields; nothing here formats Total into
    /// TotalString.
    /// </summary>
    public class Value
    {
        double total;

        public double Total
        {
            get { return total; }
            set { total = value; }
        }
        bool displayHhMm;

        public bool DisplayHhMm
        {
            get { return displayHhMm; }
            set { displayHhMm = value; }
        }
        string totalString;

        public string TotalString
        {
            get { return totalString; }
            set { totalString = value; }
        }
    }

    /// <summary>
    /// A flat row for one date: it carries a GroupId, a department name and labor category items as
    /// a single string, instead of the nested lists used above.
    /// </summary>
    public class TimeSheetDailyDisplay
    {
        string groupId;

        public string GroupId
        {
            get { return groupId; }
            set { groupId = value; }
        }
        string departmentName;

        public string DepartmentName
        {
            get { return departmentName; }
            set { departmentName = value; }
        }
        string laborCategoryItems;

        public string LaborCategoryItems
        {
            get { return laborCategoryItems; }
            set { laborCategoryItems = value; }
        }
        bool hasLaborCategoryItems;

        public bool HasLaborCategoryItems
        {
            get { return hasLaborCategoryItems; }
            set { hasLaborCategoryItems = value; }
        }
        string hourId;

        public string HourId
        {
            get { return hourId; }
            set { hourId = value; }
        }
        System.DateTime timeSheetDate;

        public System.DateTime TimeSheetDate
        {
            get { return timeSheetDate; }
            set { timeSheetDate = value; }
        }
        double hours;

        public double Hours
        {
            get { return hours; }
            set { hours = value; }
        }
        /// <summary>
        /// OriginalHours is a separate field from Hours; nothing here copies one into the other.
        /// </summary>
        double originalHours;

        public double OriginalHours
        {
            get { return originalHours; }
            set { originalHours = value; }
        }
        /// <summary>
        /// HasOtherHours is set independently of OtherHours, so a nonzero OtherHours does not set
        /// the flag by itself.
        /// </summary>
        bool hasOtherHours;

        public bool HasOtherHours
        {
            get { return hasOtherHours; }
            set { hasOtherHours = value; }
        }
        double otherHours;

        public double OtherHours
        {
            get { return otherHours; }
            set { otherHours = value; }
        }
        double punchedHours;

        public double PunchedHours
        {
            get { return punchedHours; }
            set { punchedHours = value; }
        }
    }

    /// <summary>
    /// Inherits every AllocationHour property, all settable, and adds AllocationGroupId.
    /// </summary>
    public class TimeSheetAllocationHours : AllocationHour
    {
        string allocationGroupId;

        public string AllocationGroupId
        {
            get { return allocationGroupId; }
            set { allocationGroupId = value; }
        }
    }
}
