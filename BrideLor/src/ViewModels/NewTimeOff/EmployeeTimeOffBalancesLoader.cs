/*
 * Passes an observable stream of time-off accrual data to a NewRequestTimeOffViewModel. Each value
 * goes to LoadTimeOffBalances, an error goes to HandleTimeOffBalancesError, and completion does
 * nothing.
 */
using BrideLor.Models.TimeOff;
namespace BrideLor.ViewModels.NewTimeOff
{
    using System;

    public class EmployeeTimeOffBalancesLoader : IObserver<TimeOffAccrualModel>
    {
        private readonly NewRequestTimeOffViewModel _viewModel;

        public EmployeeTimeOffBalancesLoader(NewRequestTimeOffViewModel viewModel)
        {
            // A null view model is rejected here, so the observer callbacks can use _viewModel
            // without checks.
            if (viewModel == null)
            {
                throw new ArgumentNullException(nameof(viewModel));
            }

            this._viewModel = viewModel;
        }

        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
            _viewModel.HandleTimeOffBalancesError(error);
        }

        public void OnNext(TimeOffAccrualModel value)
        {
            _viewModel.LoadTimeOffBalances(value);
        }
    }
}
