/*
 * Pairs a time-off date with the number of employees off that day, both held as text.
 */
namespace BrideLor.Models.ManageTimeOff
{
    public class OverlappingTimeOffData
    {
        public string TimeOffDate { get; set; }
        public string EmployeeCount { get; set; }
    }
}
