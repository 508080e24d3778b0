/*
 * Relays an ATS counts stream to a HomeTileViewModel. Each value goes to LoadATSCounts and an
 * error goes to HandleError, while completion is ignored.
 */
using System;
using BrideLor.Models;

namespace BrideLor.ViewModels.Home.Loaders
{
    /// <summary>
    /// Observes the <see cref="BrideLor.ViewModels.Home.HomeTileViewModel.LoadATSCounts"/> method for successful response
    /// </summary>
    public class ATSLoader : IObserver<ATSCountsModel>
    {
        private readonly HomeTileViewModel _tileViewModel;

        public ATSLoader(HomeTileViewModel tileViewModel)
        {
            // A null tile view model is rejected at construction, so the callbacks never
            // dereference null.
            _tileViewModel = tileViewModel ??
                             throw new ArgumentNullException(nameof(tileViewModel));
        }

        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
            _tileViewModel.HandleError(error);
        }

        public void OnNext(ATSCountsModel value)
        {
            _tileViewModel.LoadATSCounts(value);
        }
    }
}
