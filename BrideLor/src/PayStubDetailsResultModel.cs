/*
 * Groups a pay stub's line items into five lists, all typed BenefitsModel: benefits, deductions,
 * earnings, taxes and partial deposits; each list stays null unless assigned.
 */
using System.Collections.Generic;


namespace BrideLor
{
	public class PayStubDetailsResultModel
	{
		public PayStubDetailsResultModel()
		{
		}

		public List<BenefitsModel> Benefits { get; set; }

		public List<BenefitsModel> Deductions { get; set; }

		public List<BenefitsModel> Earnings { get; set; }

		public List<BenefitsModel> Taxes { get; set; }

		public List<BenefitsModel> PartialDeposits { get; set; }
	}
}
