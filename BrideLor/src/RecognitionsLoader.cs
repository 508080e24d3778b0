/*
 * Observes pages of recognitions for a home tile. Each page goes to the tile's LoadRecognitions,
 * errors go to HandleError, and completion is ignored. A null tile view model is rejected in the
 * constructor.
 */
using System;
using BrideLor.Models.Recognition;

namespace BrideLor
{
    public class RecognitionsLoader : IObserver<RecognitionPaginatedResult<RecognitionModel>>
    {
        private readonly HomeTileViewModel _tileViewModel;

        public RecognitionsLoader(HomeTileViewModel tileViewModel)
        {
            if (tileViewModel == null)
            {
                throw new ArgumentNullException(nameof(tileViewModel));
            }
            _tileViewModel = tileViewModel;
        }
        public void OnCompleted()
        {
            // no-op
        }

        public void OnError(Exception error)
        {
            _tileViewModel.HandleError(error);
        }

        public void OnNext(RecognitionPaginatedResult<RecognitionModel> value)
        {
            _tileViewModel.LoadRecognitions(value);
        }
    }
}
