/*
 * Pairs a privilege id with whether it is allowed, as public fields.
 */
namespace BrideLor.Models.ManagerDashboard
{
    public class HasPrivilege
    {
        public int PrivilegeId;
        public bool Allowed;
    }
}
