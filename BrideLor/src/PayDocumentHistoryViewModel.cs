/*
 * Holds the pay stub collection passed in by the caller and exposes it as PayStubs, raising change
 * notification when it is set.
 */
using BrideLor.Models;
using BrideLor.ViewModels;
using System.Collections.ObjectModel;

namespace BrideLor
{
    public class PayDocumentHistoryViewModel : ViewModelBase
    {
        #region Private Fields
        private ObservableCollection<PayStubDocumentModel> _payStubs;
        #endregion

        #region Public Properties
        public ObservableCollection<PayStubDocumentModel> PayStubs
        {
            get => _payStubs;
            private set
            {
                _payStubs = value;
                OnPropertyChanged(nameof(PayStubs));
            }
        }
        #endregion

        #region Constructors
        public PayDocumentHistoryViewModel(ObservableCollection<PayStubDocumentModel> payStubs)
        {
            // A null argument leaves PayStubs null and raises no notification.
            if (payStubs == null) return;

            PayStubs = payStubs;
        }
        #endregion
    }
}
