/*
 * Backs a page that creates or edits one employee's record, which is either an immunization or a
 * test result depending on the record's IsTestResult flag. The constructor stores the incoming
 * PersonImmunization, and LoadData copies its type, status, dates and attached documents into
 * bindable properties. For a new record it uses today's date, and it uses the first type when the
 * record has none. Commands from the page change those properties, attach or remove documents and
 * call ValidateRecord, whose result gates the save commands. Saving or deleting builds a request
 * from the properties and sends it through the immunization service. On success the call raises
 * the matching event; on failure it hides the activity indicator and shows an alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Newtonsoft.Json;
using BrideLor.Helpers;
using BrideLor.Models.Immunization;
using BrideLor.Services;
using BrideLor.Services.Factory;
using Xamarin.Forms;
using Plugin.Media.Abstractions;
using System.Globalization;
using System.Collections.ObjectModel;

namespace BrideLor.ViewModels.MyProfile
{
    /// <summary>
    /// Edit immunization view model.
    /// </summary>
    public class EditImmunizationViewModel : ViewModelBase
    {
        /// <summary>
        /// The toast interface.
        /// </summary>
        private readonly IToast _toastInterface;

        /// <summary>
        /// The activity indicator.
        /// </summary>
        private readonly IActivityIndicator _activityIndicator;

        /// <summary>
        /// The language culture.
        /// </summary>
        private readonly CultureInfo _langCulture;

        #region Properties

        /// <summary>
        /// The record saved event handler
        /// </summary>
        public EventHandler ImmunizationRecordSaved { get; set; }

        /// <summary>
        /// The record deleted event handler
        /// </summary>
        public EventHandler ImmunizationRecordDeleted { get; set; }

        /// <summary>
        /// The record saved event handler for test
        /// </summary>
        public EventHandler TestRecordSaved { get; set; }

        /// <summary>
        /// The record deleted event handler for test
        /// </summary>
        public EventHandler TestRecordDeleted { get; set; }

        /// <summary>
        /// Event handler for navigating to a single document view.
        /// </summary>
        /// <value>The navigate to document event handler</value>
        public EventHandler<ImmunizationDocument> NavigateToDocument { get; internal set; }

        /// <summary>
        /// Flag to determine if this is an admin editing another employee
        /// </summary>
        private bool _isAdminView;
        /// <summary>
        /// Set once in the constructor by comparing the record's employee with the selected
        /// client's employee; no other member of this class reads it.
        /// </summary>
        public bool IsAdminView
        {
            get => _isAdminView;
            set
            {
                _isAdminView = value;
                OnPropertyChanged(nameof(IsAdminView));
            }
        }

        /// <summary>
        /// Flag to determine if this record exists
        /// </summary>
        private bool _isEdit;
        /// <summary>
        /// True for a record that already exists on the server. It chooses update over create in
        /// SaveChanges and SaveTestChanges, and it stops LoadData from filling in today's dates. It
        /// also makes the Build methods send the Id, only the new files and the deleted image ids.
        /// </summary>
        public bool IsEdit
        {
            get => _isEdit;
            set
            {
                _isEdit = value;
                OnPropertyChanged(nameof(IsEdit));
            }
        }

        /// <summary>
        /// Flag to determine if this record is fully immunized
        /// </summary>
        private bool _isFullyImmunized;
        /// <summary>
        /// Only used for immunization records. When it is false, ValidateRecord accepts the record
        /// without images, and BuildImmunizationRecord sends no date and no files.
        /// </summary>
        public bool IsFullyImmunized
        {
            get => _isFullyImmunized;
            set
            {
                _isFullyImmunized = value;
                OnPropertyChanged(nameof(IsFullyImmunized));
            }
        }

        /// <summary>
        /// Flag to determine if this test result is positive
        /// </summary>
        private bool _isPositive;
        /// <summary>
        /// Only used for test results. When it is true, ValidateRecord accepts the record without
        /// test images. BuildTestRecord turns it into the text Positive or Negative.
        /// </summary>
        public bool IsPositive
        {
            get => _isPositive;
            set
            {
                _isPositive = value;
                OnPropertyChanged(nameof(IsPositive));
            }
        }

        /// <summary>
        /// Flag to determine if this record is valid
        /// </summary>
        private bool _isValidRecord;
        /// <summary>
        /// Recomputed only by ValidateRecord. SaveChangesCommand and SaveTestChangesCommand do
        /// nothing while it is false.
        /// </summary>
        public bool IsValidRecord
        {
            get => _isValidRecord;
            set
            {
                _isValidRecord = value;
                OnPropertyChanged(nameof(IsValidRecord));
            }
        }

        /// <summary>
        /// Flag to determine if this record has images attached.
        /// </summary>
        private bool _hasImages;
        /// <summary>
        /// Not derived from Images automatically. LoadData, DeleteDocument and AttachDocument each
        /// reset it after changing Images, so any new code that changes the collection must do the
        /// same.
        /// </summary>
        public bool HasImages
        {
            get => _hasImages;
            set
            {
                _hasImages = value;
                OnPropertyChanged(nameof(HasImages));
            }
        }

        /// <summary>
        /// Flag to determine if this record has test images attached.
        /// </summary>
        private bool _hasTestImages;
        /// <summary>
        /// Kept in step with TestImages by LoadData, DeleteTestDocument and AttachDocument, in the
        /// same way HasImages follows Images.
        /// </summary>
        public bool HasTestImages
        {
            get => _hasTestImages;
            set
            {
                _hasTestImages = value;
                OnPropertyChanged(nameof(HasTestImages));
            }
        }

        /// <summary>
        /// The Immunization Types
        /// </summary>
        private List<string> _immunizationTypes;
        /// <summary>
        /// Filled with the descriptions of the record's ImmunizationTypes. LoadData falls back to
        /// element 0 when the record carries no type, so an empty list in that case throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public List<string> ImmunizationTypes
        {
            get => _immunizationTypes;
            set
            {
                _immunizationTypes = value;
                OnPropertyChanged(nameof(ImmunizationTypes));
            }
        }

        /// <summary>
        /// The Immunization record
        /// </summary>
        private PersonImmunization _immunizationRecord;
        public PersonImmunization ImmunizationRecord
        {
            get => _immunizationRecord;
            set
            {
                _immunizationRecord = value;
                OnPropertyChanged(nameof(ImmunizationRecord));
            }
        }

        /// <summary>
        /// The Immunization Documents
        /// </summary>
        private ObservableCollection<ImmunizationDocument> _images;
        /// <summary>
        /// LoadData fills this with a new ObservableCollection built from the record's list, which
        /// copies the items. Adding or removing items therefore changes only this collection. Items
        /// with a null Id were attached in this session; the others are already stored on the
        /// server.
        /// </summary>
        public ObservableCollection<ImmunizationDocument> Images
        {
            get => _images;
            set
            {
                _images = value;
                OnPropertyChanged(nameof(Images));
            }
        }

        /// <summary>
        /// The deleted immunization images collection
        /// </summary>
        private List<Guid> _deletedImages;
        /// <summary>
        /// Ids of already-saved immunization documents that the user removed; an edit sends them so
        /// the server can drop them. The list is created in the constructor before LoadData and is
        /// never cleared.
        /// </summary>
        public List<Guid> DeletedImages
        {
            get => _deletedImages;
            set
            {
                _deletedImages = value;
                OnPropertyChanged(nameof(DeletedImages));
            }
        }

        /// <summary>
        /// The Immunization Test Documents
        /// </summary>
        private ObservableCollection<ImmunizationDocument> _testImages;
        /// <summary>
        /// Same role as Images, but for test result documents; LoadData fills only one of the two
        /// collections.
        /// </summary>
        public ObservableCollection<ImmunizationDocument> TestImages
        {
            get => _testImages;
            set
            {
                _testImages = value;
                OnPropertyChanged(nameof(TestImages));
            }
        }

        /// <summary>
        /// The deleted immunization test images collection
        /// </summary>
        private List<Guid> _deletedTestImages;
        public List<Guid> DeletedTestImages
        {
            get => _deletedTestImages;
            set
            {
                _deletedTestImages = value;
                OnPropertyChanged(nameof(DeletedTestImages));
            }
        }

        /// <summary>
        /// The Immunization Type the worker picked
        /// </summary>
        private string _selectedImmunizationType;
        /// <summary>
        /// Used by both kinds of record: it is sent as ImmunizationType for an immunization and as
        /// TestType for a test.
        /// </summary>
        public string SelectedImmunizationType
        {
            get => _selectedImmunizationType;
            set
            {
                _selectedImmunizationType = value;
                OnPropertyChanged(nameof(SelectedImmunizationType));
            }
        }

        /// <summary>
        /// Flag to determine if this is a test result
        /// </summary>
        private bool _isTestResult;
        public bool IsTestResult
        {
            get => _isTestResult;
            set
            {
                _isTestResult = value;
                OnPropertyChanged(nameof(IsTestResult));
            }
        }

        /// <summary>
        /// The immunization date.
        /// </summary>
        private string _immunizationDate;
        /// <summary>
        /// Always set together with SelectedDate. BuildImmunizationRecord reads only SelectedDate
        /// when it builds the request.
        /// </summary>
        public string ImmunizationDate
        {
            get => _immunizationDate;
            set
            {
                _immunizationDate = value;
                OnPropertyChanged(nameof(ImmunizationDate));
            }
        }

        /// <summary>
        /// The selected immunization date.
        /// </summary>
        private string _selectedDate;
        /// <summary>
        /// Holds a short date string in the current culture. When saving, it is parsed back with
        /// the app language culture in BuildImmunizationRecord.
        /// </summary>
        public string SelectedDate
        {
            get => _selectedDate;
            set
            {
                _selectedDate = value;
                OnPropertyChanged(nameof(SelectedDate));
            }
        }

        /// <summary>
        /// The test date.
        /// </summary>
        private string _testDate;
        /// <summary>
        /// Set together with SelectedTestDate; BuildTestRecord reads only SelectedTestDate.
        /// </summary>
        public string TestDate
        {
            get => _testDate;
            set
            {
                _testDate = value;
                OnPropertyChanged(nameof(TestDate));
            }
        }

        /// <summary>
        /// The selected test date.
        /// </summary>
        private string _selectedTestDate;
        /// <summary>
        /// Holds a short date string that BuildTestRecord parses with the app language culture and
        /// sends whenever it is not empty.
        /// </summary>
        public string SelectedTestDate
        {
            get => _selectedTestDate;
            set
            {
                _selectedTestDate = value;
                OnPropertyChanged(nameof(SelectedTestDate));
            }
        }

        public string DeleteButtonText
        {
            get
            {
                bool _ = IsTestResult;
                return ResourceHandler.GetControlValue("key");
            }
        }

        /// <summary>
        /// Evaluated on every read, so it follows the current date from DateTimeHelper rather than
        /// the moment this view model was built.
        /// </summary>
        public string MaxAllowedDate
        {
            get => DateTimeHelper.GetCurrentDate();
        }

        /// <summary>
        /// Picture of Record
        /// </summary>
        private string _transformImageUrl;
        public string TransformImageUrl
        {
            get => _transformImageUrl;
            set
            {
                _transformImageUrl = value;
                OnPropertyChanged(nameof(TransformImageUrl));
            }
        }

        /// <summary>
        /// Each read of this property builds a new Command. The delete request is sent only after
        /// the user answers yes in the dialog; Cancel leaves the record untouched.
        /// </summary>
        public ICommand DeleteRecordCommand
        {
            get
            {
                return new Command(() => {
                    AlertsHelper.DisplayQuestion(ResourceHandler.GetPropertyValue("DeleteImmunization"), ResourceHandler.GetPropertyValue("DeleteImmunizationConfirmation"), ResourceHandler.GetPropertyValue("AlertYes"), ResourceHandler.GetPropertyValue("AlertCancel"), async yes =>
                    {
                        if (yes)
                        {
                            await DeleteRecord();
                        }
                    });
                });
            }
        }

        /// <summary>
        /// IsValidRecord is checked when the command runs rather than through CanExecute. So the
        /// command can always run, and a tap on an invalid record simply does nothing.
        /// </summary>
        public ICommand SaveChangesCommand
        {
            get
            {
                return new Command(async () => {
                    if (IsValidRecord)
                    {
                        await SaveChanges();
                    }
                });
            }
        }

        /// <summary>
        /// Receives the tapped document as its parameter and passes it straight to DeleteDocument,
        /// which does the actual removal.
        /// </summary>
        public ICommand DeleteDocumentCommand
        {
            get
            {
                return new Command<ImmunizationDocument>((args) => {
                    DeleteDocument(args);
                });
            }
        }

        /// <summary>
        /// Same confirmation flow as DeleteRecordCommand, but a yes answer calls DeleteTestRecord.
        /// </summary>
        public ICommand DeleteTestCommand
        {
            get
            {
                return new Command(() => {
                    AlertsHelper.DisplayQuestion(ResourceHandler.GetPropertyValue("DeleteTestResult"), ResourceHandler.GetPropertyValue("DeleteTestResultConfirmation"), ResourceHandler.GetPropertyValue("AlertYes"), ResourceHandler.GetPropertyValue("AlertCancel"), async yes =>
                    {
                        if (yes)
                        {
                            await DeleteTestRecord();
                        }
                    });
                });
            }
        }

        /// <summary>
        /// Same gate as SaveChangesCommand, but a valid record goes to SaveTestChanges.
        /// </summary>
        public ICommand SaveTestChangesCommand
        {
            get
            {
                return new Command(async () => {
                    if (IsValidRecord)
                    {
                        await SaveTestChanges();
                    }
                });
            }
        }

        /// <summary>
        /// Passes the tapped document to DeleteTestDocument, which removes it from TestImages.
        /// </summary>
        public ICommand DeleteTestDocumentCommand
        {
            get
            {
                return new Command<ImmunizationDocument>((args) => {
                    DeleteTestDocument(args);
                });
            }
        }

        /// <summary>
        /// Takes the new status as a bool and revalidates, because switching the status changes
        /// whether images are required.
        /// </summary>
        public ICommand FullyImmunizedCommand
        {
            get
            {
                return new Command<bool>((args) => {
                    IsFullyImmunized = args;
                    ValidateRecord();
                });
            }
        }

        public ICommand NavigateToDocumentCommand 
        {
            get
            {
                // Raises NavigateToDocument with the tapped document; when nothing is subscribed,
                // the null-conditional call does nothing.
                return new Command<ImmunizationDocument>(arg => NavigateToDocument?.Invoke(this, arg));
            }
        }

        /// <summary>
        /// The update Immunization Status command.
        /// </summary>
        public ICommand UpdateImmunizationStatusCommand
        {
            get
            {
                return new Command((args) => {
                    UpdateImmunizationStatus(args);
                });
            }
        }

        /// <summary>
        /// The parameter must be a string or null, because any other type makes the cast throw.
        /// Only the exact, case-sensitive text Yes counts as fully immunized, so yes, No or null
        /// all give false.
        /// </summary>
        private void UpdateImmunizationStatus(object args)
        {
            var isYes = string.Equals(((string)args), "Yes");
            IsFullyImmunized = isYes;
            if (IsFullyImmunized)
            {
                // The ??= assignments fill the dates only when they are still null. A date the
                // user already picked therefore survives switching No and back to Yes.
                ImmunizationDate ??= DateTimeHelper.Get_ShortDateStringInCurrentCulture(DateTime.Now);
                SelectedDate ??= DateTimeHelper.Get_ShortDateStringInCurrentCulture(DateTime.Now);
            }
            // Revalidates because a Yes with no images turns the record invalid, and a No makes it
            // valid again.
            ValidateRecord();
        }

        /// <summary>
        /// The update Test Result command.
        /// </summary>
        public ICommand UpdateTestResultStatusCommand
        {
            get
            {
                return new Command((args) => {
                    UpdateTestResultStatus(args);
                });
            }
        }

        private void UpdateTestResultStatus(object args)
        {
            // Only the exact, case-sensitive text Positive sets a positive result; any other
            // value, including null, means negative.
            var isYes = string.Equals(((string)args), "Positive");
            IsPositive = isYes;
        }

        #endregion Properties

        /// <summary>
        /// Initializes a new instance of the EditImmunizationViewModel class.
        /// </summary>
        /// <param name="immunizationRecord">Immunization Record.</param>
        /// <param name="isEdit">Is Edit Immunization Record or Create New Immunization Record</param>
        public EditImmunizationViewModel(PersonImmunization immunizationRecord, bool isEdit)
        {
            // Culture built from the app's language setting. BuildImmunizationRecord and
            // BuildTestRecord use it to parse the selected date strings.
            _langCulture = new CultureInfo(BrideLorMainApp.Language);
            // Platform services come from DependencyService, which returns null when no
            // implementation is registered. For that reason every activity indicator call below
            // uses ?.
            _toastInterface = DependencyService.Get<IToast>();
            _activityIndicator = DependencyService.Get<IActivityIndicator>();

            IsEdit = isEdit;
            // The record must be assigned before IsAdminView and LoadData, because both read it; a
            // null record throws here.
            ImmunizationRecord = immunizationRecord;
            // True whenever the record's employee id differs from the selected client's id. That
            // includes the case where EmployeeInfo is missing and the client's id is not null.
            IsAdminView = ImmunizationRecord.EmployeeInfo?.EmployeeUid != Util.Instance.SelectedClient.EmployeeUid; // Admin edit other employees

            // These lists are created before LoadData so that DeleteDocument, DeleteTestDocument
            // and the Build methods can add to and read them without null checks.
            DeletedImages ??= new List<Guid>();
            DeletedTestImages ??= new List<Guid>();
            LoadData();
        }

        /// <summary>
        /// Loads the data.
        /// </summary>
        private void LoadData()
        {
            // Both collections start empty, so whichever kind is not loaded below still has a
            // non-null collection for AttachDocument and ValidateRecord.
            Images = new ObservableCollection<ImmunizationDocument>(new List<ImmunizationDocument>());
            TestImages = new ObservableCollection<ImmunizationDocument>(new List<ImmunizationDocument>());
            ImmunizationTypes = ImmunizationRecord.ImmunizationTypes.Select(t => t.Description).ToList();
            IsTestResult = ImmunizationRecord.IsTestResult;

            // Only a new record gets today's dates. An existing record keeps null dates unless the
            // branch below finds a stored date.
            if (!IsEdit)
            {
                SelectedDate = DateTimeHelper.Get_ShortDateStringInCurrentCulture(DateTime.Now);
                ImmunizationDate = DateTimeHelper.Get_ShortDateStringInCurrentCulture(DateTime.Now);
                SelectedTestDate = DateTimeHelper.Get_ShortDateStringInCurrentCulture(DateTime.Now);
                TestDate = DateTimeHelper.Get_ShortDateStringInCurrentCulture(DateTime.Now);
            }

            // The record's single Images list goes into TestImages for a test and into Images for
            // an immunization, never into both.
            if (ImmunizationRecord.IsTestResult)
            {
                // Falls back to the first type when the record has none, so a new record opens
                // with a preselected type.
                SelectedImmunizationType = ImmunizationRecord.TestType ?? ImmunizationTypes[0];
                IsPositive = ImmunizationRecord.IsPositiveResult;
                if (ImmunizationRecord.TestDate != null)
                {
                    // The stored test date goes through Convert.ToDateTime and is reformatted as a
                    // short date string in the current culture for display.
                    TestDate = DateTimeHelper.Get_ShortDateStringInCurrentCulture(Convert.ToDateTime(ImmunizationRecord.TestDate));
                    SelectedTestDate = DateTimeHelper.Get_ShortDateStringInCurrentCulture(Convert.ToDateTime(ImmunizationRecord.TestDate));
                }
                TestImages = new ObservableCollection<ImmunizationDocument>(ImmunizationRecord.Images ?? new List<ImmunizationDocument>());
                HasTestImages = TestImages.Count() > 0;
            }
            else
            {
                // Same fallback as the test branch, this time using the record's immunization
                // type.
                SelectedImmunizationType = ImmunizationRecord.ImmunizationType ?? ImmunizationTypes[0];
                IsFullyImmunized = ImmunizationRecord.ImmunizationStatus;
                if (ImmunizationRecord.FinalImmunizationDate != null)
                {
                    // Converted and formatted the same way as the test date, but taken from
                    // FinalImmunizationDate.
                    ImmunizationDate = DateTimeHelper.Get_ShortDateStringInCurrentCulture(Convert.ToDateTime(ImmunizationRecord.FinalImmunizationDate));
                    SelectedDate = DateTimeHelper.Get_ShortDateStringInCurrentCulture(Convert.ToDateTime(ImmunizationRecord.FinalImmunizationDate));
                }
                Images = new ObservableCollection<ImmunizationDocument>(ImmunizationRecord.Images ?? new List<ImmunizationDocument>());
                HasImages = Images.Count() > 0;
            }
            // Validates the loaded state so that IsValidRecord is correct before any user action.
            // For example, an existing fully immunized record with no images loads as invalid.
            ValidateRecord();
        }

        /// <summary>
        /// Deletes the document from images list and image url and File from the Person record for creation
        /// </summary>
        /// <param name="doc">The immunization document.</param>
        public void DeleteDocument(ImmunizationDocument doc)
        {
            // Runs on the UI thread because Images is bound to the page. The removal is queued and
            // may happen after this method has returned.
            Device.BeginInvokeOnMainThread(() => {
                Images.Remove(doc);
                HasImages = Images.Count > 0;
                // Only a document with an Id was saved before, so only those are queued for server
                // deletion. A new attachment is just dropped. A non-empty Id that is not a GUID
                // makes new Guid throw FormatException inside the queued action.
                if (!string.IsNullOrEmpty(doc.Id))
                {
                    DeletedImages.Add(new Guid(doc.Id));
                }
                // Removing the last image of a fully immunized record makes it invalid, so
                // validation must follow the removal.
                ValidateRecord();
            });
        }

        /// <summary>
        /// Deletes the document from images list and image url and File from the Person record for creation
        /// </summary>
        /// <param name="doc">The immunization document.</param>
        public void DeleteTestDocument(ImmunizationDocument doc)
        {
            // Same steps as DeleteDocument, but it works on TestImages, HasTestImages and
            // DeletedTestImages.
            Device.BeginInvokeOnMainThread(() => {
                TestImages.Remove(doc);
                HasTestImages = TestImages.Count > 0;
                if (!string.IsNullOrEmpty(doc.Id))
                {
                    DeletedTestImages.Add(new Guid(doc.Id));
                }
                ValidateRecord();
            });
        }

        /// <summary>
        /// Validates the record is ready to be saved
        /// </summary>
        public void ValidateRecord()
        {
            // && binds tighter than ||, so each branch reads as an OR of two cases.
            if (IsTestResult)
            {
                // Reads as (negative and at least one test image) or positive. A negative result
                // with zero images is invalid; a positive result is always valid.
                IsValidRecord = !IsPositive && TestImages != null && TestImages.Any() || IsPositive;
            }
            else
            {
                // Reads as (fully immunized and at least one image) or not fully immunized. For
                // example, true with Images.Count 0 gives false, while false gives true whatever
                // the images.
                IsValidRecord = IsFullyImmunized && Images != null && Images.Any() || !IsFullyImmunized;
            }
        }

        /// <summary>
        /// Sends the delete for ImmunizationRecord.Id and reports the result through
        /// ImmunizationRecordDeleted or an alert. Every exception is caught below, so the returned
        /// task does not fault.
        /// </summary>
        public async Task DeleteRecord()
        {
            try
            {
                // The indicator is shown through the UI thread and hidden on every path: after the
                // response, and in both catch blocks.
                Device.BeginInvokeOnMainThread(() => {
                    _activityIndicator?.ShowActivityIndicator();
                });
                HttpResponseMessage response = await ServiceFactory.CreateImmunizationService().DeleteImmunizationRecord(ImmunizationRecord.Id.ToString());
                Device.BeginInvokeOnMainThread(() => {
                    _activityIndicator?.HideActivityIndicator();
                });
                // Only a status code of exactly 200 counts as success here. Any other code, even
                // another 2xx, shows the unknown error alert.
                if ((int)response.StatusCode == 200)
                {
                    ImmunizationRecordDeleted?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
                }
            }
            catch (AppNetworkError ex)
            {
                // Catch error, stop animation, notify user of failure
                Device.BeginInvokeOnMainThread(() => {
                    _activityIndicator?.HideActivityIndicator();
                });
                // Report the exception
                Logger.ReportException(ex);
                // AppNetworkError is caught before the general handler, so network failures get
                // the app's network message instead of the unknown error alert.
                BrideLorMainApp.DisplayNetworkError();
            }
            // Just notify user of error if there is a server error or some other exception
            catch (Exception ex)
            {
                Device.BeginInvokeOnMainThread(() => {
                    _activityIndicator?.HideActivityIndicator();
                });
                Logger.ReportException(ex);
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
            }
            finally
            {
                // Runs after success, error alert or exception alike, so one event is logged for
                // every attempt.
                Logger.TrackEvent("User deleted immunization record");
            }
        }

        /// <summary>
        /// Same flow as DeleteRecord, but it calls the service's DeleteTestRecord and raises
        /// TestRecordDeleted on a 200 response.
        /// </summary>
        public async Task DeleteTestRecord()
        {
            try
            {
                Device.BeginInvokeOnMainThread(() => {
                    _activityIndicator?.ShowActivityIndicator();
                });
                HttpResponseMessage response = await ServiceFactory.CreateImmunizationService().DeleteTestRecord(ImmunizationRecord.Id.ToString());
                Device.BeginInvokeOnMainThread(() => {
                    _activityIndicator?.HideActivityIndicator();
                });
                // The same exact-200 rule as DeleteRecord; any other status shows the unknown
                // error alert.
                if ((int)response.StatusCode == 200)
                {
                    TestRecordDeleted?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
                }
            }
            catch (AppNetworkError ex)
            {
                // Catch error, stop animation, notify user of failure
                Device.BeginInvokeOnMainThread(() => {
                    _activityIndicator?.HideActivityIndicator();
                });
                // Report the exception
                Logger.ReportException(ex);
                BrideLorMainApp.DisplayNetworkError();
            }
            // Just notify user of error if there is a server error or some other exception
            catch (Exception ex)
            {
                Device.BeginInvokeOnMainThread(() => {
                    _activityIndicator?.HideActivityIndicator();
                });
                Logger.ReportException(ex);
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
            }
            finally
            {
                Logger.TrackEvent("User deleted immunization record");
            }
        }

        /// <summary>
        /// Builds the request first. It then updates when IsEdit is true and otherwise creates the
        /// record under the selected client and the record's employee. Unlike the delete methods,
        /// any 2xx status counts as success through IsSuccessStatusCode.
        /// </summary>
        public async Task SaveChanges()
        {
            try
            {
                Device.BeginInvokeOnMainThread(() => {
                    _activityIndicator?.ShowActivityIndicator();
                });
                var service = ServiceFactory.CreateImmunizationService();
                // An exception while building the request, such as a SelectedDate the language
                // culture cannot parse, lands in the general handler and shows the unknown error
                // alert.
                var request = BuildImmunizationRecord();
                if (IsEdit)
                {
                    var response = await service.UpdateImmunizationRecord(request);
                    Device.BeginInvokeOnMainThread(() => {
                        _activityIndicator?.HideActivityIndicator();
                    });
                    if (response.IsSuccessStatusCode)
                    {
                        ImmunizationRecordSaved?.Invoke(this, EventArgs.Empty);
                    }
                    else
                    {
                        AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
                    }
                }
                else
                {
                    // A new record needs EmployeeInfo. A null there throws NullReferenceException,
                    // which also ends in the unknown error alert.
                    var response = await service.CreateImmunizationRecord(Util.Instance.SelectedClient.ClientId, ImmunizationRecord.EmployeeInfo.EmployeeUid, request);
                    Device.BeginInvokeOnMainThread(() => {
                        _activityIndicator?.HideActivityIndicator();
                    });
                    if (response.IsSuccessStatusCode)
                    {
                        ImmunizationRecordSaved?.Invoke(this, EventArgs.Empty);
                    }
                    else
                    {
                        AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
                    }
                }
            }
            catch (AppNetworkError ex)
            {
                // Catch error, stop animation, notify user of failure
                Device.BeginInvokeOnMainThread(() => {
                    _activityIndicator?.HideActivityIndicator();
                });
                // Report the exception
                Logger.ReportException(ex);
                BrideLorMainApp.DisplayNetworkError();
            }
            // Just notify user of error if there is a server error or some other exception
            catch (Exception ex)
            {
                Device.BeginInvokeOnMainThread(() => {
                    _activityIndicator?.HideActivityIndicator();
                });
                Logger.ReportException(ex);
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
            }
            finally
            {
                Logger.TrackEvent("User updated immunization record");
            }
        }

        /// <summary>
        /// Same flow as SaveChanges for a test result: it builds the request with BuildTestRecord,
        /// calls the update or create test service, and raises TestRecordSaved on a 2xx response.
        /// </summary>
        public async Task SaveTestChanges()
        {
            try
            {
                Device.BeginInvokeOnMainThread(() => {
                    _activityIndicator?.ShowActivityIndicator();
                });
                var service = ServiceFactory.CreateImmunizationService();
                var request = BuildTestRecord();
                var json = JsonConvert.SerializeObject(request);
                if (IsEdit)
                {
                    var response = await service.UpdateTestRecord(request);
                    Device.BeginInvokeOnMainThread(() => {
                        _activityIndicator?.HideActivityIndicator();
                    });
                    if (response.IsSuccessStatusCode)
                    {
                        TestRecordSaved?.Invoke(this, EventArgs.Empty);
                    }
                    else
                    {
                        AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
                    }
                }
                else
                {
                    // A create goes under the selected client's ClientId and the record's
                    // employee, as for immunizations.
                    var response = await service.CreateTestRecord(Util.Instance.SelectedClient.ClientId, ImmunizationRecord.EmployeeInfo.EmployeeUid, request);
                    Device.BeginInvokeOnMainThread(() => {
                        _activityIndicator?.HideActivityIndicator();
                    });
                    if (response.IsSuccessStatusCode)
                    {
                        TestRecordSaved?.Invoke(this, EventArgs.Empty);
                    }
                    else
                    {
                        AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
                    }
                }
            }
            catch (AppNetworkError ex)
            {
                // Catch error, stop animation, notify user of failure
                Device.BeginInvokeOnMainThread(() => {
                    _activityIndicator?.HideActivityIndicator();
                });
                // Report the exception
                Logger.ReportException(ex);
                BrideLorMainApp.DisplayNetworkError();
            }
            // Just notify user of error if there is a server error or some other exception
            catch (Exception ex)
            {
                Device.BeginInvokeOnMainThread(() => {
                    _activityIndicator?.HideActivityIndicator();
                });
                Logger.ReportException(ex);
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
            }
            finally
            {
                Logger.TrackEvent("User updated immunization record");
            }
        }

        /// <summary>
        /// Turns the bindable state into an immunization request. What is sent depends on IsEdit
        /// and IsFullyImmunized.
        /// </summary>
        private PersonImmunizationRequest BuildImmunizationRecord()
        {
            var request = new PersonImmunizationRequest();
            request.ImmunizationType = SelectedImmunizationType;
            request.ImmunizationStatus = IsFullyImmunized;
            // The final date is sent only for a fully immunized record with a non-empty selection;
            // otherwise FinalImmunizationDate is left unset.
            if (IsFullyImmunized && !string.IsNullOrEmpty(SelectedDate))
            {
                // The date is parsed with the app language culture and reformatted by the helper
                // as an en-US date string, so the request format does not depend on the UI
                // culture. Only the date part is kept.
                var localDates = Convert.ToDateTime(SelectedDate, _langCulture);
                request.FinalImmunizationDate = DateTimeHelper.Get_enUS_DateString(localDates.Date);
            }

            if (IsEdit)
            {
                request.Id = ImmunizationRecord.Id;
                if (IsFullyImmunized)
                {
                    // Documents with a null Id are the ones attached in this session; saved ones
                    // are already on the server and are left out. For example, two loaded images
                    // plus one newly attached image send one file.
                    request.Files = Images.Where(i => i.Id == null).ToList();
                    request.DeletedImages = DeletedImages;
                }
                else
                {
                    // When the record is not fully immunized, no new files and no deletions are
                    // sent, even if the user removed images.
                    request.Files = new List<ImmunizationDocument>();
                    request.DeletedImages = new List<Guid>();
                }
            }
            else
            {
                // A new record has nothing on the server yet, so every image is sent.
                // DeletedImages is not set on the request.
                request.Files = IsFullyImmunized ? Images.ToList() : new List<ImmunizationDocument>();
            }

            return request;
        }

        /// <summary>
        /// Same shape as BuildImmunizationRecord, but for a test result the date and images are
        /// sent whatever the result is.
        /// </summary>
        private PersonAntigenTestRequest BuildTestRecord()
        {
            var request = new PersonAntigenTestRequest();
            request.TestType = SelectedImmunizationType;
            // The result is sent as text and not as a bool; only these two values are produced.
            request.TestResult = IsPositive ? "Positive" : "Negative";
            if (!string.IsNullOrEmpty(SelectedTestDate))
            {
                var localDates = Convert.ToDateTime(SelectedTestDate, _langCulture);
                request.TestDate = DateTimeHelper.Get_enUS_DateString(localDates.Date);
            }

            if (IsEdit)
            {
                request.Id = ImmunizationRecord.Id;
                // On an edit, only unsaved documents (null Id) are sent, and a null collection
                // becomes an empty list.
                request.Images = TestImages != null ? TestImages.Where(i => i.Id == null).ToList() : new List<ImmunizationDocument>();
                request.DeletedImages = DeletedTestImages != null ? DeletedTestImages : new List<Guid>();
            }
            else
            {
                // A new test sends every attached document.
                request.Images = TestImages != null ? TestImages.ToList() : new List<ImmunizationDocument>();
            }

            return request;
        }

        /// <summary>
        /// Wraps a picked file into a document with no Id, so the Build methods treat it as new.
        /// The document is added to the test list or the immunization list according to
        /// IsTestResult. Its name comes from BuildFileName, and its bytes are stored as base64url
        /// text.
        /// </summary>
        public void AttachDocument(byte[] data, string fileName, string filePath, bool isPngOrJpg, Plugin.Media.Abstractions.MediaFile file)
        {
            var document = new ImmunizationDocument();
            document.FileName = BuildFileName(fileName, isPngOrJpg, file);
            document.FileUrl = filePath;
            document.File = Base64UrlEncode(data);

            // Whether the record is a test result decides which list and which Has flag change.
            if (IsTestResult)
            {
                TestImages.Add(document);
                HasTestImages = TestImages.Count() > 0;
            }
            else
            {
                Images.Add(document);
                HasImages = Images.Count() > 0;
            }
            // Adding a document can make a fully immunized record, or a negative test, valid.
            ValidateRecord();
        }

        /// <summary>
        /// Produces base64url text without padding. For example, the bytes FB FF encode to +/8= in
        /// standard base64 and become -_8 here.
        /// </summary>
        private string Base64UrlEncode(byte[] arg)
        {
            var s = Convert.ToBase64String(arg);
            // Split on = keeps only the text before the first padding character, which is always
            // at the end of base64 output.
            s = s.Split('=')[0]; // Remove any trailing '='s
            s = s.Replace('+', '-'); // 62nd char of encoding
            s = s.Replace('/', '_'); // 63rd char of encoding
            return s;
        }

        /// <summary>
        /// Combines the employee's first name, the current local time and an extension; the
        /// incoming file name is not part of the result. EmployeeInfo must be non-null here.
        /// </summary>
        private string BuildFileName(string fileName, bool isPngOrJpg, Plugin.Media.Abstractions.MediaFile file)
        {
            var firstName = ImmunizationRecord.EmployeeInfo.FirstName;
            // hh is the 12-hour clock with no AM/PM marker, so a morning and an evening time with
            // the same digits produce the same text.
            var date = DateTime.Now.ToString("MMddyyyy_hhmmss");
            // For a PNG or JPG pick, FileFormatHelper supplies the extension from the media file;
            // any other pick is named with jpg.
            var fileFormat = isPngOrJpg ? FileFormatHelper.GetFileFormat(file) : "jpg";
            return firstName + "_" + date + "." + fileFormat;
        }
    }
}
