namespace BrideLor.Models.ManagerDashboard
{
    /// <summary>
    /// The total hours of one earning code on a time card day, as display text.
    /// </summary>
    public class EarningTotal
    {
        public string EarningCode { get; set; }

        public string HoursTotalString { get; set; }
    }
}
