/*
 * Punch status codes with explicit integer values running from None = 0 to Deleted = 6.
 */
namespace BrideLor.Models.ManagerDashboard
{
    public enum PunchStatus
    {
        None = 0,
        Auto = 1,
       In = 2,
      Out = 3,
        New = 4,
        Edited = 5,
        Deleted = 6
    }
}
