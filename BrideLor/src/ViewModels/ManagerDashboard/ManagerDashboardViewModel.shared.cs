/*
 * The explicit numbers keep each member's integer value fixed even if members are reordered.
 */
using FormsToolkit;

namespace BrideLor.ViewModels.ManagerDashboard
{
    public enum CurrentlyViewing
    {
        MyTeam = 0,
        ManageTimeOff = 1,
        ManageTimeCardApprovals = 2,
        AllPeople = 3
    }
}
