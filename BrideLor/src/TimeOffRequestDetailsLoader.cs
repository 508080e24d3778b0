/*
 * Adapts an IObservableDataHandler to IObserver so an observable can feed it: each value goes to
 * Initialize, an error goes to HandleError, and completion does nothing.
 */
using System;
using BrideLor.Interfaces;

namespace BrideLor
{
    internal class TimeOffRequestDetailsLoader : IObserver<TimeOffRequestDetails>
    {
        private readonly IObservableDataHandler<TimeOffRequestDetails> _handler;
        public TimeOffRequestDetailsLoader(IObservableDataHandler<TimeOffRequestDetails> handler)
        {
            _handler = handler;
        }

        public void OnNext(TimeOffRequestDetails value)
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
