/*
 * Forwards an observable stream of time sheet summaries to a home tile view model: each pushed
 * value goes to LoadTimeSheetSummaries, a failure goes to HandleError, and completion is ignored.
 */
using System;

namespace BrideLor
{
    public class TimeSheetSummariesLoader : IObserver<TimeSheetSummaries>
    {
        private readonly HomeTileViewModel _tileViewModel;

        public TimeSheetSummariesLoader(HomeTileViewModel tileViewModel)
        {
            // A null argument is rejected here so that OnNext and OnError can call the view model
            // without a null check.
            if (tileViewModel == null)
            {
                throw new ArgumentNullException("tileViewModel");
            }

            _tileViewModel = tileViewModel;
        }

        public void OnCompleted()
        {
            // No action required
        }

        public void OnError(Exception error)
        {
            _tileViewModel.HandleError(error);
        }

        public void OnNext(TimeSheetSummaries value)
        {
            _tileViewModel.LoadTimeSheetSummaries(value);
        }
    }
}
