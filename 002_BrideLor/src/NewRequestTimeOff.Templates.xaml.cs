namespace BrideLor
{
    public partial class NewRequestTimeOff
    {
        private sealed partial class vd
        {
            internal object[] parentValues;
            internal NewRequestTimeOff root;
        }

        /// <summary>
        /// One schedule row of a day (slSchedules in vd): the cell of CreateScheduleTemplate.
        /// </summary>
        private sealed class ve
        {
            internal object[] parentValues;
            internal NewRequestTimeOff root;

            internal object LoadDataTemplate()
            {
                return root.CreateScheduleTemplate().CreateContent();
            }
        }
    }
}
