/*
 * Holds one pay stub summary row; CheckDate stays a string, and GrossAmount is a long while
 * NetAmount is a double, so the two amounts differ in precision.
 */
namespace BrideLor
{
	public class PayStubsResultModel
	{
		public PayStubsResultModel()
		{
		}

		public string CheckDate { get; set; }

		public string CheckNumber { get; set; }

		public string CheckType { get; set; }

		public long EmpUID { get; set; }

		public long GrossAmount { get; set; }

		public double NetAmount { get; set; }

		public int PayNumber { get; set; }

        public int PlannerUid { get; set; }

    }

}
