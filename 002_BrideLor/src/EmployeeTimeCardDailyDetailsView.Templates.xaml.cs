namespace BrideLor
{
    public partial class EmployeeTimeCardDailyDetailsView
    {
        private sealed partial class rq
        {
            internal object[] parentValues;
            internal EmployeeTimeCardDailyDetailsView root;
        }

        private sealed partial class rv
        {
            internal object[] parentValues;
            internal EmployeeTimeCardDailyDetailsView root;
        }
    }
}
