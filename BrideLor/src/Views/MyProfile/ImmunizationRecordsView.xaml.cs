/*
 * Lists an employee's immunization records and opens detail, add or document pages in response to
 * events raised by its view model. The constructor builds the view model from the employee, makes
 * it the binding context and subscribes to its three navigation events. Each handler returns
 * quietly when the session is invalid or a tap lock can't be taken, so repeated taps don't push
 * duplicate pages. Documents open in an image page or a generic document page depending on file
 * type.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BrideLor.Models.ManagerDashboard;
using BrideLor.Models.Immunization;

namespace BrideLor.Views.MyProfile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImmunizationRecordsView : ContentPage, ITapLock
    {
        private readonly IActivityIndicator _activityIndicator;
        ImmunizationRecordsViewModel _vm;

        public ImmunizationRecordsView(EmployeeInfo employeeInfo)
        {
            InitializeComponent();

            // Handlers are attached right after the view model is created, so events raised later
            // by the view model reach this page.
            _vm = new ImmunizationRecordsViewModel(employeeInfo);
            BindingContext = _vm;
            _vm.NavigateToImmunizationDetails += NavigateToImmunizationDetails;
            _vm.AddImmunizationDetails += AddImmunizationDetails;
            _vm.NavigateToDocument += ShowDocument;
            LoadUIControls();
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
        }

        private void LoadUIControls()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                // On iOS the title is derived from the StyleId and the binding context, so it must
                // run after BindingContext is set.
                vwImmunizationRecords.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
            }
        }

        TapLockVars ITapLock.TapLockVars { get; set; }

        private async void NavigateToImmunizationDetails(object sender, PersonImmunization immunizationData)
        {
            if (!Util.Instance.HasValidSession())
            {
                return;
            }
            if (!this.AcquireTapLock())
            {
                return;
            }
            // This and the add handler push the same page and differ only in the boolean passed.
            await Navigation.PushAsync(new EditImmunizationView(immunizationData, true));
        }

        private async void AddImmunizationDetails(object sender, PersonImmunization immunizationData)
        {
            if (!Util.Instance.HasValidSession())
            {
                return;
            }
            if (!this.AcquireTapLock())
            {
                return;
            }
            await Navigation.PushAsync(new EditImmunizationView(immunizationData, false));
        }

        /// <summary>
        /// The tap lock is taken before the network and session checks.
        /// </summary>
        public async void ShowDocument(object sender, ImmunizationDocument doc)
        {
            if (!this.AcquireTapLock())
            {
                return;
            }
            if (!BrideLorMainApp.IsNetworkReachable)
            {
                BrideLorMainApp.DisplayNetworkError();
                return;
            }

            if (!Util.Instance.HasValidSession())
            {
                return;
            }

            if (doc.IsImageFile)
            {
                await Navigation.PushAsync(new MyImageView(doc.FileUrl, doc.FileName), false);
            }
            else
            {
                //Open a document
                var document = new Document();
                var fileStoreDocument = new FileStoreDocument();
                fileStoreDocument.FileStoreDownloadUrl = doc.FileUrl;

                var splitFileUrl = doc.FileUrl.Split('/');
                if (splitFileUrl.Length > 2)
                {
                    fileStoreDocument.FileStoreFileId = splitFileUrl[splitFileUrl.Length - 2];
                }

                document.FileStoreDocument = fileStoreDocument;
                document.FileName = doc.FileName;
                document.Name = doc.FileName;
                document.IsFileStoreDocument = true;

                await Navigation.PushAsync(new DocumentView(document), false);
            }
        }
    }
}
