/*
 * Holds the page and parentValues for the time-entry and other-pay row templates; the page's
 * constructor sets both before handing LoadDataTemplate to a DataTemplate.
 */
namespace BrideLor
{
    public partial class EmployeeTimeCardDailyDetailsView
    {
        private sealed partial class TimeEntryTemplate
        {
            internal object[] parentValues;
            internal EmployeeTimeCardDailyDetailsView root;
        }

        private sealed partial class OtherPayTemplate
        {
            internal object[] parentValues;
            internal EmployeeTimeCardDailyDetailsView root;
        }
    }
}
