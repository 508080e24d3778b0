/*
 * An observer that passes each server time value to the given DoneTemplateViewModel to load the
 * punch clock, and hands any error to its HandleError. Completion needs no action.
 */
using System;
using BrideLor.ViewModels;

namespace BrideLor
{
    public class PunchClockLoader : IObserver<ServerTimeModel>
    {
        private readonly DoneTemplateViewModel _doneTemplateViewModel;

        public PunchClockLoader(DoneTemplateViewModel doneTemplateViewModel)
        {
            // Rejecting null here lets the callbacks below use the view model without further
            // checks.
            if (doneTemplateViewModel == null)
            {
                throw new ArgumentNullException(nameof(doneTemplateViewModel));
            }

            _doneTemplateViewModel = doneTemplateViewModel;
        }

        public void OnCompleted()
        {
            
        }

        public void OnError(Exception error)
        {
            _doneTemplateViewModel.HandleError(error);
        }

        public void OnNext(ServerTimeModel value)
        {
            _doneTemplateViewModel.LoadPunchClock(value);
        }
    }
}
