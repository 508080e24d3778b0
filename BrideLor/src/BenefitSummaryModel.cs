/*
 * Plain property bag for one benefit balance summary; hour counts are whole numbers, BalanceAmount
 * is a double and BalanceDate stays a string.
 */
namespace BrideLor
{
    public class BenefitSummaryModel
    {
        public BenefitSummaryModel()
        {
        }

        public int AccruedHours { get; set; }

        public double BalanceAmount { get; set; }

        public string BalanceDate { get; set; }

        public string BenefitId { get; set; }

        public int StartingBalance { get; set; }

        public int TakenHours { get; set; }

        public int TimeCode { get; set; }
    }
}
