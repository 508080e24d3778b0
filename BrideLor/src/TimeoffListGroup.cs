using BrideLor.Models.ManageTimeOff;

namespace BrideLor
{
    /// <summary>
    /// A status group of the manager's time-off requests whose rows can be folded; the header
    /// binds GroupStatus, GroupCount and ToggleImage.
    /// </summary>
    public class TimeoffListGroup : GroupedManageTimeOffRequests
    {
        public TimeoffListGroup(string statusCode) : base(statusCode)
        {
        }

        public bool IsToggleOpen { get; set; }
    }
}
