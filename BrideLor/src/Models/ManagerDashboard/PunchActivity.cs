namespace BrideLor.Models.ManagerDashboard
{
    //available punch activities with their representitive integer codes
    public enum PunchActivity : int
    {
        /// <summary>
        /// Codes start at 1, so 0 is not a defined activity.
        /// </summary>
        Work = 1,
        Meal = 2,
        Break = 3
    }
}
