/*
 * An observer that forwards each time off accrual value to the given HomeTileViewModel to load
 * balances, and passes errors to its HandleError. Completion is ignored.
 */
using System;
using BrideLor.ViewModels;
using BrideLor.Models.TimeOff;

namespace BrideLor
{
    public class TimeOffBalancesLoader : IObserver<TimeOffAccrualModel>
    {
        private readonly HomeTileViewModel _tileViewModel;

        public TimeOffBalancesLoader(HomeTileViewModel tileViewModel)
        {
            // Null is rejected up front, so OnNext and OnError can call the view model directly.
            if (tileViewModel == null)
            {
                throw new ArgumentNullException(nameof(tileViewModel));
            }

            _tileViewModel = tileViewModel;
        }

        public void OnCompleted()
        {
            
        }

        public void OnError(Exception error)
        {
            _tileViewModel.HandleError(error);
        }  

        public void OnNext(TimeOffAccrualModel value)
        {
            _tileViewModel.LoadTimeOffBalances(value);
        }
    }
}
