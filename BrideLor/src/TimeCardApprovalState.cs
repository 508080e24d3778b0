/*
 * Two enums with explicit codes starting at 1: the kinds of time-card hours and the reporting
 * periods.
 */
namespace BrideLor
{
    public enum TimeCardHoursTypeEnum
    {
        Scheduled = 1,
        WorkedEarningCode = 2,
        WorkedTotal = 3
    }

    public enum TimeCardPeriodTypeEnum
    {
        Today = 1,
        ThisWeek = 2,
        ThisPayPeriod = 3,
        LastPayPeriod = 4
    }
}
