/*
 * Describes one pay stub; CheckDate stays a string, and GrossAmount is a long while NetAmount is a
 * double, so only the net amount can hold fractions.
 */
namespace BrideLor
{
    public class LatestPayStubModel
    {
        public LatestPayStubModel()
        {
        }

        public string CheckDate { get; set; }

        public string CheckNumber { get; set; }

        public string CheckType { get; set; }

        public long EmpUID { get; set; }

        public long GrossAmount { get; set; }

        public double NetAmount { get; set; }

        public int PayNumber { get; set; }

        public long PlannerUid { get; set; }
    }
}
