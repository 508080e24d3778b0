namespace BrideLor.Models.ManagerDashboard
{
    public enum PunchSource : int
    {
        /// <summary>
        /// Codes run 1 to 11, so 0 maps to no named source.
        /// </summary>
        Manual = 1,
        Clock = 2,
        ESS = 3,
        SystemGenerated = 4,
        Mobile = 5,
        ToD = 6,
        UnassignedPunch = 7,
        Portal = 8,
        Partner = 9,
       MissedPunch = 10,
        ManagerTimeCardPage = 11
    }
}
