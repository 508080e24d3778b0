using BrideLor.ViewModels.ManagerDashboard;

namespace BrideLor.Api
{
    /// <summary>
    /// The manager area of the home screen. It knows whether the user manages only a team or all
    /// employees, and opens the manager dashboard on the matching list.
    /// </summary>
    public class ManageEmployeesContext
    {
        public bool HasManageMyTeam { get; }
        public bool HasManageEmployees { get; }

        public ManageEmployeesContext(bool hasManageMyTeam, bool hasManageEmployees)
        {
            HasManageMyTeam = hasManageMyTeam;
            HasManageEmployees = hasManageEmployees;
        }

        /// <summary>
        /// A team manager starts on My Team; a user who only manages employees starts on All
        /// People. The team lists of an earlier session are dropped, so they load again.
        /// </summary>
        public void InitializeManageEmployeesContent()
        {
            Util.Instance.ManagerDashboardCurrentlyViewing = HasManageMyTeam ? CurrentlyViewing.MyTeam : CurrentlyViewing.AllPeople;
            Util.Instance.MyTeam = null;
            Util.Instance.ManageEmployees = null;
        }
    }
}
