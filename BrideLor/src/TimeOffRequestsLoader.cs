/*
 * Adapts service observables to view-model callbacks. Each OnNext goes to an Initialize method and
 * each OnError goes to an error handler, while OnCompleted does nothing. One observer serves the
 * balances of NewTimeOffViewModel, and the other serves any handler of a time-off request list.
 */
using System;
using System.Collections.Generic;
using BrideLor.Interfaces;
using BrideLor.Models.TimeOff;



namespace BrideLor
{
    public class TimeOffBalancesTORLoader : IObserver<Models.TimeOff.TimeOffAccrualModel>
    {
        private readonly NewTimeOffViewModel _newTimeOffViewModel;

        public TimeOffBalancesTORLoader(NewTimeOffViewModel newTimeOffViewModel)
        {
            // A null view model fails here rather than at the first callback.
            _newTimeOffViewModel = newTimeOffViewModel ?? throw new System.ArgumentNullException(nameof(newTimeOffViewModel));
        }

        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
            _newTimeOffViewModel.HandleBenefitBalancesError(error);
        }

        public void OnNext(Models.TimeOff.TimeOffAccrualModel value)
        {            
            _newTimeOffViewModel.Initialize(value);
        }
    }

    /// <summary>
    /// Typed on the handler interface, so any IObservableDataHandler of the request list can
    /// receive the results.
    /// </summary>
    public class TimeOffRequestsLoader : IObserver<List<TimeOffRequestsModel>>
    {
        private readonly IObservableDataHandler<List<TimeOffRequestsModel>> _handler;
        
        public TimeOffRequestsLoader(IObservableDataHandler<List<TimeOffRequestsModel>> handler)
        {            
            _handler = handler;
        }

        public void OnNext(List<TimeOffRequestsModel> value)
        {
            _handler.Initialize(value);
        }

        public void OnError(Exception error)
        {
            _handler.HandleError(error);
        }

        public void OnCompleted()
        {
        }        
    }
}
