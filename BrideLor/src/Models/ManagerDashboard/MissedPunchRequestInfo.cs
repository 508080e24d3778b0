using System.Collections.ObjectModel;

namespace BrideLor.Models.ManagerDashboard
{
    /// <summary>
    /// The missed-punch request a manager opens, with the employee it belongs to.
    /// </summary>
    public class MissedPunchRequestInfo
    {
        public long EmployeeUid { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public PunchData SelectedPunch { get; set; }

        /// <summary>
        /// The day's punches when the caller already has them; null makes the page load them.
        /// </summary>
        public ObservableCollection<PunchTimes> DisplayPunches { get; set; }
    }
}
