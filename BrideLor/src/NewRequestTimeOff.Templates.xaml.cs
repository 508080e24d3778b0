using Xamarin.Forms;

namespace BrideLor
{
    public partial class NewRequestTimeOff
    {
        private sealed partial class DayRowTemplate
        {
            internal object[] parentValues;
            internal NewRequestTimeOff root;
        }

        /// <summary>
        /// The day row of slTimeOffHours: the cell built by DayRowTemplate, looking up resources on
        /// the list and the page.
        /// </summary>
        private DataTemplate DayTemplate()
        {
            var loader = new DayRowTemplate { root = this };
            var template = new DataTemplate(loader.LoadDataTemplate);
            loader.parentValues = new object[] { template, slTimeOffHours, this };
            return template;
        }

        /// <summary>
        /// One schedule row of a day (slSchedules in DayRowTemplate): the cell of
        /// CreateScheduleTemplate.
        /// </summary>
        private sealed class ScheduleRowTemplate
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
