/*
 * Holds the bindable state of a refresh or empty-data display: whether data is refreshing, whether
 * the no-records message or the no-data state shows, and the error and no-records texts. Each
 * setter stores the value and then calls OnPropertyChanged with no argument. There is no equality
 * check, so every set raises the notification, even when the value is unchanged.
 */
using System.Runtime.CompilerServices;
using BrideLor.ViewModels;

namespace BrideLor
{
    public class RefreshObject : ViewModelBase
    {
        private string _errorText;
        private string _noRecordsText;
        private bool _dataRefresh;
        private bool _isNoRecordsTextVisible;
        private bool _isNoDataFound;

        public bool DataRefresh
        {
            get => _dataRefresh;
            set
            {
                _dataRefresh = value;
                OnPropertyChanged();
            }
        }

        public bool IsNoRecordsTextVisible
        {
            get => _isNoRecordsTextVisible;
            set
            {
                _isNoRecordsTextVisible = value;
                OnPropertyChanged();
            }
        }

        public bool IsNoDataFound
        {
            get => _isNoDataFound;
            set
            {
                _isNoDataFound = value;
                OnPropertyChanged();
            }
        }

        public string ErrorText
        {
            get => _errorText;

            set
            {
                _errorText = value;
                OnPropertyChanged();
            }
        }

        public string NoRecordsText
        {
            get => _noRecordsText;

            set
            {
                _noRecordsText = value;
                OnPropertyChanged();
            }
        }
    }
}
