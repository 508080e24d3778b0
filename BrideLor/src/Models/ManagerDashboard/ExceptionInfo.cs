namespace BrideLor.Models.ManagerDashboard
{
    /// <summary>
    /// The time card exception a manager opens to acknowledge, with the employee it belongs to.
    /// </summary>
    public class ExceptionInfo
    {
        public long EmployeeUid { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public TimeCardExceptionOccurrence SelectedException { get; set; }
    }
}
