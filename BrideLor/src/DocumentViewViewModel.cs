/*
 * Downloads a document for the view and reports the outcome through bindable state and an event.
 * LoadDocument resets the loading flags, fetches the file on a background task, stores its local
 * path and raises DocumentLoaded on success. RetryCommand runs the same steps again.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using BrideLor.ViewModels;
using BrideLor.Interfaces;
using System.Threading.Tasks;

namespace BrideLor
{
    public class DocumentViewViewModel : ViewModelBase
    {
        /// <summary>
        /// Raised from the background task only when the download yields a non-empty path, so
        /// handlers must switch to the main thread for UI work.
        /// </summary>
        public EventHandler DocumentLoaded { get; set; }
        string _localPath;

        Document _document { get; set; }

        public DocumentViewViewModel(Document document)
        {
            _document = document;
            RefreshObj = new RefreshObject();
            RetryCommand = new Command(LoadDocument);
        }

        public string LocalPath
        {
            get => _localPath;
            set { _localPath = value; OnPropertyChanged("LocalPath"); }
        }

        bool _isDocumentLoaded;
        public bool IsDocumentLoaded
        {
            get => _isDocumentLoaded;
            set { _isDocumentLoaded = value; OnPropertyChanged("IsDocumentLoaded"); }
        }

        RefreshObject _refreshObj;
        public RefreshObject RefreshObj
        {
            get => _refreshObj;
            set { _refreshObj = value; OnPropertyChanged("RefreshObj");  }
        }

        public ICommand RetryCommand { get; set; }

        /// <summary>
        /// Declared async void so it can serve as the command's action; its catch blocks handle
        /// failures because no caller can await it.
        /// </summary>
        public async void LoadDocument()
        {
            // Returns the page to its loading state on every call, including retries: placeholder
            // text shown and document marked not loaded.
            RefreshObj.DataRefresh = false;
            RefreshObj.IsNoRecordsTextVisible = true;
            IsDocumentLoaded = false;

            try
            {
                var fileLoader = DependencyService.Get<IFileLoader>();

                await Task.Run(async () =>
                {
                    // LocalPath is assigned before the check, so its property change is raised
                    // even when the download returns null or empty.
                    LocalPath = await DocumentHelper.DownloadDocumentPDF(_document);

                    if (!string.IsNullOrEmpty(LocalPath))
                    {
                        DocumentLoaded?.Invoke(this, EventArgs.Empty);
                    }
                    else
                    {
                        // A null or empty path counts as no data rather than an error, and
                        // DocumentLoaded is not raised.
                        RefreshObj.IsNoDataFound = true;
                    }
                });
            }
            catch (AppNetworkError ex)
            {
                // Network failures get the app-wide network error display; other exceptions are
                // logged, tracked and shown as a message.
                Logger.ReportException(ex);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                Logger.TrackEvent("Error getting document");
                AlertsHelper.DisplayExceptionMessage(e);
            }
        }
    }
}
