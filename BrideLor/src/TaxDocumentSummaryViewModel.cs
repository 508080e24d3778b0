/*
 * Loads the selected client's tax documents for a summary screen and exposes them through bindable
 * properties that raise change notifications. The constructor sets the title and starts LoadData,
 * which shows a loading message and subscribes a nested observer to the compensation history
 * service's tax-document source. The observer passes each received list to LoadTaxDocuments and
 * each error to HandleError. Both update the bindings and hide the activity indicator on the main
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using BrideLor.Models;
using BrideLor.ViewModels;
using Xamarin.Forms;
using BrideLor.Services.Factory;

namespace BrideLor
{
    public class TaxDocumentSummaryViewModel : ViewModelBase
    {
        readonly IActivityIndicator _activityIndicator;

        private ObservableCollection<TaxDocumentModel> _taxDocumentListItems;

        private bool _hasTaxDocuments;

        private string _titleText;

        public string TitleText
        {
            get { return _titleText; }

            set
            {
                _titleText = value;
                OnPropertyChanged(nameof(TitleText));
            }
        }

        private string _noRecordsText;

        public string NoRecordsText
        {
            get { return _noRecordsText; }

            // Set only by LoadData, LoadTaxDocuments and HandleError, so it moves from the loading
            // message to a not-available or error message.
            private set
            {
                _noRecordsText = value;
                OnPropertyChanged(nameof(NoRecordsText));
            }
        }

        public ObservableCollection<TaxDocumentModel> TaxDocumentListItems
        {
            get { return _taxDocumentListItems; }

            set
            {
                _taxDocumentListItems = value;
                OnPropertyChanged(nameof(TaxDocumentListItems));
            }
        }

        /// <summary>
        /// True only after a non-empty list arrives; a null or empty list sets it false, and
        /// HandleError leaves it unchanged.
        /// </summary>
        public bool HasTaxDocuments
        {
            get { return _hasTaxDocuments; }

            set
            {
                _hasTaxDocuments = value;
                OnPropertyChanged(nameof(HasTaxDocuments));
            }
        }

        public TaxDocumentSummaryViewModel(TaxDocumentSummaryView view)
        {
            TitleText = ResourceHandler.GetPropertyValue("lblTaxDocument");
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            // The returned task is not awaited; documents reach this view model only through the
            // TaxDocumentsLoader callbacks.
            LoadData();
        }
        private async Task LoadData()
        {
            try
            {
                NoRecordsText = ResourceHandler.GetPropertyValue("LoadingTaxDocumentsDetails");
                // Exceptions thrown while starting the subscription, such as while reading the
                // selected client, are caught below; failures the source raises later come through
                // OnError instead.
                ServiceFactory.CreateCompensationHistoryService().GetTaxDocuments(Util.Instance.SelectedClient.ClientId, Util.Instance.SelectedClient.EmployeeUid.Value).Subscribe(new TaxDocumentsLoader(this));
            }
            catch (AppNetworkError networkError)
            {
                // A network failure is logged, switches the screen to the error message, and also
                // shows a connection alert.
                Logger.ReportException(networkError);
                HandleError(networkError);
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk", null);
            }
            catch (Exception exception)
            {
                Logger.ReportException(exception);
                HandleError(exception);
            }
        }
        private void LoadTaxDocuments(List<TaxDocumentModel> taxDocumentList)
        {
            // Runs on the main thread because the observer's thread is not fixed and these
            // properties drive bound UI.
            Device.BeginInvokeOnMainThread(() =>
            {
                // For example, a list of three documents fills the collection and sets the flag,
                // while null or zero items show the not-available text and clear the collection.
                if (taxDocumentList != null && taxDocumentList.Count > 0)
                {
                    TaxDocumentListItems = new ObservableCollection<TaxDocumentModel>(taxDocumentList);
                    HasTaxDocuments = true;
                }
                else
                {
                    NoRecordsText = ResourceHandler.GetPropertyValue("TaxDocumentsNotAvailable");
                    HasTaxDocuments = false;
                    TaxDocumentListItems = null;
                }
                _activityIndicator.HideActivityIndicator();
            });
        }

        private void HandleError(Exception error)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.HideActivityIndicator();
                });
                // If reading this resource throws, the catch logs the exception and queues another
                // hide so the indicator still goes away.
                NoRecordsText = ResourceHandler.GetPropertyValue("TaxDocumentsErrorMessage");
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.HideActivityIndicator();
                });
            }
        }

        /// <summary>
        /// OnNext forwards each list and OnError forwards failures to the outer view model;
        /// completion needs no action.
        /// </summary>
        class TaxDocumentsLoader : IObserver<List<TaxDocumentModel>>
        {
            readonly TaxDocumentSummaryViewModel _taxDocumentSummaryViewModel;

            public TaxDocumentsLoader(TaxDocumentSummaryViewModel taxDocumentSummaryViewModel)
            {

                if (taxDocumentSummaryViewModel == null)
                {
                    throw new ArgumentNullException(nameof(taxDocumentSummaryViewModel));
                }

                _taxDocumentSummaryViewModel = taxDocumentSummaryViewModel;
            }

            public void OnCompleted()
            {
            }

            public void OnError(Exception error)
            {
                _taxDocumentSummaryViewModel.HandleError(error);
            }

            public void OnNext(List<TaxDocumentModel> value)
            {
                _taxDocumentSummaryViewModel.LoadTaxDocuments(value);
            }
        }
    }
}
