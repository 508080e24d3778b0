/*
 * Observes a stream of document lists and passes each one to the HomeTileViewModel's
 * LoadMyDocuments. Errors go to the view model's HandleError.
 */
using System;
using System.Collections.Generic;

namespace BrideLor
{
	public class MyDocumentsLoader : IObserver<List<Document>>
	{
		private readonly HomeTileViewModel _tileViewModel;

		public MyDocumentsLoader(HomeTileViewModel tileViewModel)
		{
			if (tileViewModel == null)
			{
				throw new ArgumentNullException("tileViewModel");
			}

			_tileViewModel = tileViewModel;
		}

		/// <summary>
		/// Completion leaves the view model unchanged.
		/// </summary>
		public void OnCompleted()
		{
		}

		public void OnError(Exception error)
		{
			_tileViewModel.HandleError(error);
		}

		public void OnNext(List<Document> value)
		{
			_tileViewModel.LoadMyDocuments(value);
		}
	}
}
