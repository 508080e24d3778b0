/*
 * Holds one pay period review model. InitializeTimeCardApprovalsContext sets it, and the property
 * can read or replace it.
 */
using BrideLor.Models.ManagerDashboard;

namespace BrideLor
{
    public class ManageTimeCardApprovalsContext
    {
        public PayPeriodReviewModel TimeCardApprovals { get; set; }

        public void InitializeTimeCardApprovalsContext(PayPeriodReviewModel timeCardApprovals)
        {
            TimeCardApprovals = timeCardApprovals;
        }
    }
}
