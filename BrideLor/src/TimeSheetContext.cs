/*
 * Keeps one summary view model, which reads null until InitializeTimeSheetSummaryContent builds it
 * from optional summaries.
 */
using System.Threading.Tasks;

namespace BrideLor
{
    public class TimeSheetContext
    {
        private TimeSheetSummaryViewModel _timeSheetSummaryViewModel;
        public TimeSheetSummaryViewModel TimeSheetSummaryViewModel => _timeSheetSummaryViewModel;

        /// <summary>
        /// Nothing is awaited, so the task completes synchronously; each call replaces the earlier
        /// view model.
        /// </summary>
        public async Task InitializeTimeSheetSummaryContent(TimeSheetSummaries timeSheetSummaries = null)
        {
            _timeSheetSummaryViewModel = new TimeSheetSummaryViewModel(timeSheetSummaries);
        }
    }
}
