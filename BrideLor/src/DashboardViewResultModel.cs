/*
 * Aggregates dashboard data: check dates, client service statuses, benefit balances and latest pay
 * stubs as lists, plus the next check date and a time off flag. Each list stays null until
 * assigned.
 */
using System.Collections.Generic;

namespace BrideLor
{
    public class DashboardViewResultModel
    {
        public DashboardViewResultModel()
        {
        }

        public List<string> CheckDates { get; set; }

        public List<StatusModel> ClientServices { get; set; }

        public List<CurrentBenefitBalancesModel> CurrentBenefitBalances { get; set; }

        public List<LatestPayStubModel> LatestPayStub { get; set; }

        public string NextCheckDate { get; set; }

        public bool TimeOff { get; set; }
    }
}
