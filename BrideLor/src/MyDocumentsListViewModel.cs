/*
 * Holds a document list for a bound page, filtering it by name as the search text changes and
 * reloading it from the documents service on refresh. The unfiltered source lives in _currentList,
 * and Documents is always a fresh copy or a filtered view of it. A refresh sets IsRefreshingList,
 * clears the search and subscribes a nested DocumentLoader. Its OnNext calls Initialize, which
 * replaces the source and clears the flag. Its OnError calls HandleError. Search changes are
 * ignored while the flag is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BrideLor.Interfaces;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;

using Xamarin.Forms;

namespace BrideLor
{
	public class MyDocumentsListViewModel : ViewModelBase, IObservableDataHandler<List<Document>>
	{
		private RefreshObject _refreshObj;
		private const int TRIGGER_COUNT = 2;
		private System.Collections.ObjectModel.ObservableCollection<Document> _documents;
		/// <summary>
		/// Unfiltered source for searches. Filtering reads from this, never from Documents, so
		/// clearing the search can restore every item.
		/// </summary>
		private List<Document> _currentList;
		private bool _hasDocuments;
		private bool _hasNoSearchResults;
		private bool _isRefreshingList;
		private string _searchText;
		private string _placeholderText;

		public MyDocumentsListViewModel(List<Document> documents)
		{
			RefreshObj = new RefreshObject();
			// An empty list leaves Documents unset, keeps the empty source list and shows the
			// "no records" state.
			if (!documents.Any())
			{
				_currentList = documents;
				RefreshObj.IsNoRecordsTextVisible = true;
				RefreshObj.IsNoDataFound = true;
			}
			else
			{
				_currentList = documents;
				HasDocuments = true;
				Documents = new System.Collections.ObjectModel.ObservableCollection<Document>(documents);
			}

			// IsRefreshingList is set before SearchText is cleared, so a search-changed call
			// caused by the cleared text returns early instead of refiltering the old list.
			RefreshDocumentListCommand = new Command(() =>
			{
				IsRefreshingList = true;
				SearchText = string.Empty;
				RefreshData();
			});

			SearchTextChangedCommand = new Command(() => { SearchTextChanging(); }); ;
		}

		public RefreshObject RefreshObj
		{
			get { return _refreshObj; }
			private set
			{
				_refreshObj = value;
				OnPropertyChanged("RefreshObj");
			}
		}

		public System.Collections.ObjectModel.ObservableCollection<Document> Documents
		{
			get { return _documents; }
			set
			{
				_documents = value;
				OnPropertyChanged("Documents");
			}
		}

		public bool HasDocuments
		{
			get { return _hasDocuments; }
			set
			{
				_hasDocuments = value;
				OnPropertyChanged("HasDocuments");
			}
		}

		public bool HasNoSearchResults
		{
			get { return _hasNoSearchResults; }
			set
			{
				_hasNoSearchResults = value;
				OnPropertyChanged("HasNoSearchResults");
			}
		}

		public bool IsRefreshingList
		{
			get { return _isRefreshingList; }
			set
			{
				_isRefreshingList = value;
				OnPropertyChanged("IsRefreshingList");
			}
		}

		public string SearchText
		{
			get { return _searchText; }
			set
			{
				_searchText = value;
				OnPropertyChanged("SearchText");
			}
		}

		public string PlaceHolderText
		{
			get { return _placeholderText; }
			set
			{
				_placeholderText = value;
				OnPropertyChanged("PlaceHolderText");
			}
		}

		public ICommand DocumentTappedCommand
		{
			get
			{
				// A new Command is built on every get. A tap passes the tapped document to
				// NavigateToDocumentDetails and does nothing when no handler is attached.
				return new Command<Document>((arg) =>
				{
					NavigateToDocumentDetails?.Invoke(this, arg);
				});
			}
		}

		public ICommand RefreshDocumentListCommand { get; private set; }

		public ICommand SearchTextChangedCommand { get; private set; }

		public ContentPage View { get; set; }

		private void SearchTextChanging()
        {
            if(IsRefreshingList)
            {
                return;
            }
            // A null or empty search restores the full list. HasNoSearchResults is then true only
            // when the source itself is empty.
            if (string.IsNullOrEmpty(SearchText))
			{
				HasNoSearchResults = _currentList.Count() == 0;
				Documents = new System.Collections.ObjectModel.ObservableCollection<Document>(_currentList);
				return;
			}
			// Matching is a case-insensitive substring test done by lowercasing both sides, so
			// "Tax" matches "annual tax form".
			var filtered = _currentList.Where(x => x.Name.ToLower().Contains(SearchText.ToLower()));
			HasNoSearchResults = filtered.Count() == 0;
			Documents = new System.Collections.ObjectModel.ObservableCollection<Document>(filtered);
		}

		private void RefreshData()
		{
			try
			{
				// Results arrive through DocumentLoader's OnNext or OnError rather than as a
				// return value.
				ServiceFactory.CreateMyDocumentsService().GetMyDocumentsList(Util.Instance.SelectedClient.ClientId, Util.Instance.SelectedClient.EmployeeUid.Value).Subscribe(new DocumentLoader(this));
			}
			catch (AppNetworkError ane)
			{
				// Unlike HandleError, a network error leaves HasDocuments and RefreshObj unchanged
				// and only ends the refreshing state.
				IsRefreshingList = false;
				Logger.ReportException(ane);
				BrideLorMainApp.DisplayNetworkError();
			}
			catch (Exception ex)
			{
				HandleError(ex);
			}
			finally
			{
				Logger.TrackEvent("Document List Pull to Refresh");
				// The spinner is stopped only when the view implements IPullToRefreshHandler and
				// reports that it is still refreshing.
				var pullToRefresh = View as IPullToRefreshHandler;
				if (pullToRefresh != null && pullToRefresh.IsCurrentlyRefreshing)
				{
					pullToRefresh.EndPullToRefresh();
				}
			}
		}

		public EventHandler<Document> NavigateToDocumentDetails { get; internal set; }

		/// <summary>
		/// HasDocuments becomes true even when data is empty. The current SearchText is not
		/// reapplied to the new list.
		/// </summary>
		public void Initialize(List<Document> data)
		{
			_currentList = data;
			HasDocuments = true;
			Documents = new System.Collections.ObjectModel.ObservableCollection<Document>(data);
			Util.Instance.RefreshDocumentTile = true;
			IsRefreshingList = false;
		}

		/// <summary>
		/// Reports the exception and ends refreshing. It clears HasDocuments and hides the
		/// no-records text, so a failed load is shown differently from an empty one.
		/// </summary>
		public void HandleError(Exception ex)
		{
			Logger.ReportException(ex);
			IsRefreshingList = false;
			HasDocuments = false;
			RefreshObj.IsNoRecordsTextVisible = false;
			RefreshObj.DataRefresh = true;
		}

		/// <summary>
		/// Bridges the service's observable to the view model by forwarding each callback.
		/// OnCompleted does nothing.
		/// </summary>
		public class DocumentLoader : IObserver<List<Document>>
		{
			private readonly MyDocumentsListViewModel _viewModel;

			public DocumentLoader(MyDocumentsListViewModel viewModel)
			{
				if (viewModel == null)
				{
					throw new ArgumentNullException("viewModel");
				}
				_viewModel = viewModel;
			}

			#region IObserver implementation
			public void OnCompleted()
			{
			}

			public void OnError(Exception error)
			{
				_viewModel.HandleError(error);
			}

			public void OnNext(List<Document> value)
			{
				_viewModel.Initialize(value);
			}
			#endregion
		}
    
	}
}
