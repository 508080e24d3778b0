/*
 * Backs the employee's own profile screen. LoadData starts the profile request, the lookup request
 * and an optional immunization-feature check, and each stream delivers into a private observer
 * class that calls the matching Initialize overload or error handler. Those handlers move to the
 * main thread and copy results into bindable properties. A blank contact field gets localized
 * placeholder text and sets its public no* flag. Edit and pending flags depend on whether each
 * workflow carries a checkpoint instance, and CancelCheckpointInstance reverses them after a
 * successful cancel. Photo upload and delete call the profile service directly and record their
 * outcome in shared Util.Instance flags.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using BrideLor.Services.Factory;
using BrideLor.Interfaces;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using BrideLor.Services;
using System.Globalization;
using System.IO;

namespace BrideLor
{
    [ExcludeFromCodeCoverage]
    public class MyProfileViewModel : ViewModels.ViewModelBase, IObservableDataHandler<EmployeeProfileWithWorkflowInfoModel>,
        IObservableDataHandler<ConstantLookupModel>, IObservableDataHandler<bool>
    {
        /// <summary>
        /// Raised on the main thread after a profile result and after a lookup result are applied,
        /// so a subscriber may see it twice per LoadData; it is not raised when the profile result
        /// is missing or incomplete.
        /// </summary>
        public EventHandler DataLoaded { get; set; }

        /// <summary>
        /// Resolved once from DependencyService in the constructor and may be null, which is why
        /// every use is null-checked.
        /// </summary>
        readonly IActivityIndicator _activityIndicator;

        RefreshObject _refreshObj;

        /// <summary>
        /// Set by Initialize alongside each placeholder: when true, the matching display property
        /// holds localized "no value" text rather than real data.
        /// </summary>
        public bool noWorkPhone = false;
        public bool noWorkEmail = false;
        public bool noHomePhone = false;
        public bool noHomeEmail = false;
        public bool noMobilePhone = false;
        public bool noAddress = false;
        public bool noJobTitle = false;

        /// <summary>
        /// Kept by LoadData so the later profile callback knows whether to show the edit-success
        /// toast.
        /// </summary>
        bool _fromEditView = false;
        bool _isEditEmployeeInfoAllowed = false;
        bool _isEditContactInfoAllowed = false;
        bool _isPendingEmployeeInfo;
        bool _isPendingContactInfo;
        /// <summary>
        /// Ids of pending workflow checkpoints, stored when the profile arrives so a cancel can
        /// target them; their properties raise no change notification.
        /// </summary>
        Guid _personalInfoCheckpointInstanceUid;
        Guid _contactInfoCheckpointInstanceUid;
        /// <summary>
        /// Recreated on each photo upload or delete; LoadData and CancelCheckpointInstance create
        /// their own service instances instead.
        /// </summary>
        IEmployeeProfileService _employeeProfileService;

        string _noRecordsText;
        string _homeEmail;
        string _workEmail;
        string _homePhone;
        string _workPhone;
        string _mobilePhone;
        string _addressLine1;
        string _addressLine2;
        string _addressLine3;
        EmployeeAddress _primaryAddress;
        string _myName;
        string _jobTitle;
        string _employedSince;
        Boolean _hasMyData;
        string _profilePictureUrl;
        string _profilePictureUrl2;
        bool _hasImmunizationFeature;
        EmployeePersonalModel _employeePersonal;
        EmployeeContactModel _employeeContact;
        /// <summary>
        /// Set true after a successful delete and false after a successful upload, without change
        /// notification.
        /// </summary>
        public bool IsPictureNotLoaded { get; set; }

        /// <summary>
        /// Creates the refresh object with its localized error text and starts the lookup lists
        /// empty, so readers see empty lists rather than null before lookups arrive; nothing is
        /// requested until LoadData.
        /// </summary>
        public MyProfileViewModel()
        {
            _activityIndicator = DependencyService.Get<IActivityIndicator>();

            RefreshObj = new RefreshObject();
            RefreshObj.ErrorText = ResourceHandler.GetControlValue("lblMyProfileRefreshError");

            PrefixList = new List<SystemLookup>();
            SuffixList = new List<SystemLookup>();
            CountryLookups = new List<CountryLookup>();
            StateLookups = new List<StateLookup>();
        }

        #region Properties

        #region RefreshObject

        /// <summary>
        /// Only the constructor assigns it; afterwards just its members change, so bindings to
        /// those members must rely on the object's own notifications.
        /// </summary>
        public RefreshObject RefreshObj
        {
            get
            {
                return _refreshObj;
            }
            private set
            {
                _refreshObj = value;
                OnPropertyChanged("RefreshObj");
            }
        }
        #endregion

        #region NoRecordsText

        /// <summary>
        /// Shows the loading text during LoadData and the no-record text when the profile result is
        /// incomplete; only this class sets it.
        /// </summary>
        public string NoRecordsText
        {
            get
            {
                return _noRecordsText;
            }
            private set
            {
                _noRecordsText = value;
                OnPropertyChanged("NoRecordsText");
            }
        }

        #endregion

        #region HomeEmail

        public string HomeEmail
        {
            get
            {
                return _homeEmail;
            }
            set
            {
                _homeEmail = value;
                OnPropertyChanged("HomeEmail");
            }
        }

        #endregion

        #region WorkEmail

        public string WorkEmail
        {
            get
            {
                return _workEmail;
            }
            set
            {
                _workEmail = value;
                OnPropertyChanged("WorkEmail");
            }
        }

        #endregion

        #region HomePhone

        public string HomePhone
        {
            get
            {
                return _homePhone;
            }
            set
            {
                _homePhone = value;
                OnPropertyChanged("HomePhone");
            }
        }

        #endregion

        #region WorkPhone

        public string WorkPhone
        {
            get
            {
                return _workPhone;
            }
            set
            {
                _workPhone = value;
                OnPropertyChanged("WorkPhone");
            }
        }

        #endregion

        #region Mobile Phone
        public string MobilePhone
        {
            get
            {
                return _mobilePhone;
            }
            set
            {
                _mobilePhone = value;
                OnPropertyChanged("MobilePhone");
            }
        }
        #endregion

        #region AddressLine1

        public string AddressLine1
        {
            get
            {
                return _addressLine1;
            }
            set
            {
                _addressLine1 = value;
                OnPropertyChanged("AddressLine1");
            }
        }

        #endregion

        #region AddressLine2

        public string AddressLine2
        {
            get
            {
                return _addressLine2;
            }
            set
            {
                _addressLine2 = value;
                OnPropertyChanged("AddressLine2");
            }
        }

        #endregion

        #region AddressLine3

        public string AddressLine3
        {
            get
            {
                return _addressLine3;
            }
            set
            {
                _addressLine3 = value;
                OnPropertyChanged("AddressLine3");
            }
        }

        #endregion

        #region PrimaryAddress

        /// <summary>
        /// Legal address from the contact record; AddressLine1–3 are the display lines built from
        /// it in Initialize.
        /// </summary>
        public EmployeeAddress PrimaryAddress
        {
            get
            {
                return _primaryAddress;
            }
            set
            {
                _primaryAddress = value;
                OnPropertyChanged("PrimaryAddress");
            }
        }
        #endregion

        #region Personal Info
        public string MyName
        {
            get
            {
                return _myName;
            }
            set
            {
                _myName = value;
                OnPropertyChanged(nameof(MyName));
            }
        }

        public string JobTitle
        {
            get { return _jobTitle; }
            set
            {
                _jobTitle = value;
                OnPropertyChanged(nameof(JobTitle));
            }
        }

        public string EmployedSince
        {
            get { return _employedSince; }
            set
            {
                _employedSince = value;
                OnPropertyChanged(nameof(EmployedSince));
            }
        }
        #endregion

        #region Determines if any profile data
        /// <summary>
        /// False while loading, after an error and when no complete profile arrives; true only once
        /// a complete profile has been applied.
        /// </summary>
        public bool HasMyData
        {
            get { return _hasMyData; }
            set
            {
                _hasMyData = value;
                OnPropertyChanged(nameof(HasMyData));
            }
        }
        #endregion

        #region ProfilePicture
        /// <summary>
        /// Empty when the user lacks picture-view permission; after a successful delete it holds
        /// the placeholder image name.
        /// </summary>
        public string ProfilePictureUrl
        {
            get
            {
                return _profilePictureUrl;
            }
            set
            {
                _profilePictureUrl = value;
                OnPropertyChanged("ProfilePictureUrl");
            }
        }

        public string ProfilePictureUrl2
        {
            get
            {
                return _profilePictureUrl2;
            }
            set
            {
                _profilePictureUrl2 = value;
                OnPropertyChanged("ProfilePictureUrl2");
            }
        }
        #endregion

        /// <summary>
        /// True only when the personal workflow has no pending checkpoint and the user may either
        /// edit personal info or start a personal workflow.
        /// </summary>
        public bool IsEditEmployeeInfoAllowed
        {
            get { return _isEditEmployeeInfoAllowed; }
            set
            {
                _isEditEmployeeInfoAllowed = value;
                OnPropertyChanged(nameof(IsEditEmployeeInfoAllowed));
            }
        }

        public bool IsPendingEmployeeInfo
        {
            get { return _isPendingEmployeeInfo; }
            set
            {
                _isPendingEmployeeInfo = value;
                OnPropertyChanged(nameof(IsPendingEmployeeInfo));
            }
        }

        public Guid PersonalInfoCheckpointInstanceUid
        {
            get { return _personalInfoCheckpointInstanceUid; }
            set { _personalInfoCheckpointInstanceUid = value; }
        }

        public bool IsEditContactInfoAllowed
        {
            get { return _isEditContactInfoAllowed; }
            set
            {
                _isEditContactInfoAllowed = value;
                OnPropertyChanged(nameof(IsEditContactInfoAllowed));
            }
        }

        public bool IsPendingContactInfo
        {
            get { return _isPendingContactInfo; }
            set
            {
                _isPendingContactInfo = value;
                OnPropertyChanged(nameof(IsPendingContactInfo));
            }
        }

        public bool HasImmunizationFeature
        {
            get
            {
                return _hasImmunizationFeature;
            }
            set
            {
                _hasImmunizationFeature = value;
                OnPropertyChanged("HasImmunizationFeature");
            }
        }

        /// <summary>
        /// Read live from the shared access permissions on every get, so no change notification
        /// fires if those permissions change.
        /// </summary>
        public bool HasEmployeeProfilePictureEdit
        {
            get
            {
                return Util.Instance.AccessPermissions.HasEmployeeProfilePictureEdit;
            }
        }

        public bool HasEmployeeProfilePictureView
        {
            get
            {
                return Util.Instance.AccessPermissions.HasEmployeeProfilePictureView;
            }
        }

        public Guid ContactInfoCheckpointInstanceUid
        {
            get { return _contactInfoCheckpointInstanceUid; }
            set { _contactInfoCheckpointInstanceUid = value; }
        }

        /// <summary>
        /// Raw personal and contact records from the last complete profile, assigned without change
        /// notification.
        /// </summary>
        public EmployeePersonalModel EmployeePersonal
        {
            get { return _employeePersonal; }
            set { _employeePersonal = value; }
        }

        public EmployeeContactModel EmployeeContact
        {
            get { return _employeeContact; }
            set { _employeeContact = value; }
        }

        /// <summary>
        /// Each list is replaced by the lookup result only when that result's list is non-null;
        /// otherwise the earlier list stays.
        /// </summary>
        public List<SystemLookup> PrefixList { get; set; }
        public List<SystemLookup> SuffixList { get; set; }
        public List<CountryLookup> CountryLookups { get; set; }
        public List<StateLookup> StateLookups { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Resets the screen to its loading state, then starts the profile and lookup requests,
        /// plus the immunization check when the user already has that permission. Results arrive
        /// later through the observer classes; this method does not wait for them. Only exceptions
        /// thrown while creating services or subscribing are caught here: network errors show the
        /// app-wide network message, others go to HandleError. Errors reported by the streams reach
        /// the observers' OnError instead.
        /// </summary>
        public void LoadData(bool fromEditView = false)
        {
            NoRecordsText = ResourceHandler.GetPropertyValue("LoadingEmployeeProfile");
            HasMyData = false;
            // Turns off the refresh option and shows the no-records area so the loading text is
            // visible until a result or error arrives.
            this.RefreshObj.DataRefresh = false;
            this.RefreshObj.IsNoRecordsTextVisible = true;

            _fromEditView = fromEditView;

            try
            {
                var service = ServiceFactory.CreateEmployeeProfileService();

                // The profile call takes the ids as strings; the lookup call takes them as values,
                // with a null EmployeeUid passed as its default.
                service.GetEmployeeProfile(Util.Instance.SelectedClient.ClientId.ToString(), Util.Instance.SelectedClient.EmployeeUid.ToString())
                    .Subscribe(new EmployeeProfileLoader(this));

                service.GetConstantValues(Util.Instance.SelectedClient.ClientId, Util.Instance.SelectedClient.EmployeeUid.GetValueOrDefault())
                    .Subscribe(new LookupValuesLoader(this));

                // Initialize(bool) writes the check result back into this permission, so a false
                // result stops the check from running on later loads.
                if (Util.Instance.AccessPermissions.HasViewEmployeeImmunization)
                {
                    var immunizationService = ServiceFactory.CreateImmunizationService();
                    immunizationService.ImmunizationFeatureCheck(Util.Instance.SelectedClient.CompanyId).Subscribe(new ImmunizationFeatureLoader(this));
                }

            }
            catch (AppNetworkError ex)
            {
                Logger.ReportException(ex);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                HandleError(ex);
            }
        }

        /// <summary>
        /// Asks the service to cancel the given checkpoint. Only on HTTP 200 with a non-blank body
        /// does it reopen editing for whichever sections the flags select; a 200 with a blank body
        /// and any other status both show the unknown-error alert. The finally block hides the
        /// spinner through the main thread and logs the event whatever the outcome, including after
        /// exceptions.
        /// </summary>
        public async Task CancelCheckpointInstance(bool cancelPersonalInfo, bool cancelContactInfo, Guid checkpointInstanceUid)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.ShowActivityIndicator();
                });

                var response = await ServiceFactory.CreateEmployeeProfileService().CancelCheckpointInstance(Util.Instance.SelectedClient.ClientId.ToString(),
                    Util.Instance.SelectedClient.EmployeeUid.ToString(), checkpointInstanceUid);

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    string responseContent = await response.Content.ReadAsStringAsync();

                    if (!string.IsNullOrWhiteSpace(responseContent))
                    {
                        // Example: cancelPersonalInfo true and cancelContactInfo false set
                        // IsEditEmployeeInfoAllowed true and IsPendingEmployeeInfo false, while
                        // both contact flags keep their current values.
                        if(cancelPersonalInfo)
                        {
                            IsEditEmployeeInfoAllowed = cancelPersonalInfo;
                            IsPendingEmployeeInfo = !cancelPersonalInfo;
                        }

                        if (cancelContactInfo)
                        {
                            IsEditContactInfoAllowed = cancelContactInfo;
                            IsPendingContactInfo = !cancelContactInfo;
                        }

                        AlertsHelper.ShowToast("Your changes were successfully canceled!", true, true);
                    }
                    else
                    {
                        AlertsHelper.DisplayAlertWithDictionaryData("Error",
                            "UnknownError", "AlertOk");
                    }
                }
                else
                {
                    AlertsHelper.DisplayAlertWithDictionaryData("Error",
                        "UnknownError", "AlertOk");
                }
            }
            catch (AppNetworkError ex)
            {
                Logger.ReportException(ex);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch(Exception ex)
            {
                Logger.ReportException(ex);
                AlertsHelper.DisplayAlertWithDictionaryData("Error",
                        "UnknownError", "AlertOk");
            }
            finally
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (_activityIndicator != null)
                        _activityIndicator.HideActivityIndicator();
                });

                Logger.TrackEvent("User canceled workflow From My Profile");
            }
        }

        /// <summary>
        /// Applies a profile result on the main thread. A null result, or one missing either
        /// workflow model, leaves HasMyData false, shows the no-record text, hides the spinner and
        /// returns before DataLoaded. Otherwise every display property is filled, with each blank
        /// field replaced by localized placeholder text and its no* flag set, and edit and pending
        /// state derived from the workflows' checkpoint ids.
        /// </summary>
        public void Initialize(EmployeeProfileWithWorkflowInfoModel data)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                this.HasMyData = false;
                if (data == null || data.EmployeePersonalWorkflowModel == null || data.EmployeeContactWorkflowModel == null)
                {
                    this.NoRecordsText = ResourceHandler.GetPropertyValue("NoEmployeeProfileRecord");
                    if (_activityIndicator != null)
                        _activityIndicator.HideActivityIndicator();
                    return;
                }
                else
                {
                    this.RefreshObj.IsNoRecordsTextVisible = false;
                    this.HasMyData = true;
                    this.EmployeePersonal = data.EmployeePersonalWorkflowModel.EmployeePersonal;
                    this.EmployeeContact = data.EmployeeContactWorkflowModel.EmployeeContact;

                    this.MyName = data.EmployeePersonalWorkflowModel.EmployeePersonal.Name.FullName;
                    this.JobTitle = string.IsNullOrWhiteSpace(data.JobTitle) ? ResourceHandler.GetPropertyValue("lblNoJobTitle") : data.JobTitle;
                    this.noJobTitle = string.IsNullOrWhiteSpace(data.JobTitle);

                    // A rehire date, when present, takes precedence over the hire date. Either
                    // date is formatted as "MMM dd, yyyy" in the app's language culture and
                    // appended after the localized "employed since" label.
                    if (data.ReHireDate == null)
                    {
                        this.EmployedSince = $"{ResourceHandler.GetPropertyValue("lblEmployedSince")} {data.HireDate?.ToString("MMM dd, yyyy", new CultureInfo(BrideLorMainApp.Language))}";
                    }
                    else
                    {
                        this.EmployedSince = $"{ResourceHandler.GetPropertyValue("lblEmployedSince")} {data.ReHireDate?.ToString("MMM dd, yyyy", new CultureInfo(BrideLorMainApp.Language))}";
                    }

                    this.HomeEmail = string.IsNullOrWhiteSpace(data.EmployeeContactWorkflowModel.EmployeeContact.HomeEmail.Email)
                        ? ResourceHandler.GetPropertyValue("lblNoHomeEmail") : data.EmployeeContactWorkflowModel.EmployeeContact.HomeEmail.Email;
                    this.noHomeEmail = string.IsNullOrWhiteSpace(data.EmployeeContactWorkflowModel.EmployeeContact.HomeEmail.Email);

                    this.WorkEmail = string.IsNullOrWhiteSpace(data.EmployeeContactWorkflowModel.EmployeeContact.WorkEmail.Email)
                        ? ResourceHandler.GetPropertyValue("lblNoWorkEmail") : data.EmployeeContactWorkflowModel.EmployeeContact.WorkEmail.Email;
                    this.noWorkEmail = string.IsNullOrWhiteSpace(data.EmployeeContactWorkflowModel.EmployeeContact.WorkEmail.Email);

                    // FormatPhoneNumber returns an empty string for numbers shorter than 12
                    // characters, so such a number shows as blank rather than as the placeholder,
                    // and its no* flag stays false.
                    this.HomePhone = string.IsNullOrWhiteSpace(data.EmployeeContactWorkflowModel.EmployeeContact.HomePhone.PhoneNumber)
                        ? ResourceHandler.GetPropertyValue("lblNoHomePhone") : FormatPhoneNumber(data.EmployeeContactWorkflowModel.EmployeeContact.HomePhone.PhoneNumber);
                    this.noHomePhone = string.IsNullOrWhiteSpace(data.EmployeeContactWorkflowModel.EmployeeContact.HomePhone.PhoneNumber);

                    this.WorkPhone = string.IsNullOrWhiteSpace(data.EmployeeContactWorkflowModel.EmployeeContact.WorkPhone.PhoneNumber)
                        ? ResourceHandler.GetPropertyValue("lblNoWorkPhone") : FormatPhoneNumber(data.EmployeeContactWorkflowModel.EmployeeContact.WorkPhone.PhoneNumber);
                    this.noWorkPhone = string.IsNullOrWhiteSpace(data.EmployeeContactWorkflowModel.EmployeeContact.WorkPhone.PhoneNumber);

                    this.MobilePhone = string.IsNullOrWhiteSpace(data.EmployeeContactWorkflowModel.EmployeeContact.HomeMobile.PhoneNumber)
                        ? ResourceHandler.GetPropertyValue("lblNoMobilePhone") : FormatPhoneNumber(data.EmployeeContactWorkflowModel.EmployeeContact.HomeMobile.PhoneNumber);
                    this.noMobilePhone = string.IsNullOrWhiteSpace(data.EmployeeContactWorkflowModel.EmployeeContact.HomeMobile.PhoneNumber);

                    PrimaryAddress = data.EmployeeContactWorkflowModel.EmployeeContact.LegalAddress;

                    // The address counts as missing when Line1 is blank. In that case the
                    // placeholder goes into AddressLine1, the other lines are cleared and
                    // noAddress is set.
                    if (!string.IsNullOrWhiteSpace(PrimaryAddress.Line1))
                    {
                        var primaryZip = PrimaryAddress.Zip ?? string.Empty;
                        // The zip has its dashes stripped, and a dash is reinserted after the
                        // fifth character when it is longer than five: "123456789" and
                        // "12345-6789" both become "12345-6789", while "12345" stays as is.
                        if (!string.IsNullOrEmpty(primaryZip))
                        {
                            primaryZip = primaryZip.Replace("-", "");
                            primaryZip = primaryZip.Length > 5 ? primaryZip.Substring(0, 5) + "-" + primaryZip.Substring(5) : primaryZip;
                        }
                        // A suite is appended to the first line, e.g. Line1 "10 Main St" with
                        // Suite "4" gives "10 Main St Suite 4".
                        AddressLine1 = !string.IsNullOrWhiteSpace(PrimaryAddress.Suite) ? PrimaryAddress.Line1 + " Suite " + PrimaryAddress.Suite : PrimaryAddress.Line1;

                        // City, state and zip go on the second line when there is no Line2 and on
                        // the third line otherwise, so a missing Line2 does not leave a blank
                        // middle line.
                        if (string.IsNullOrWhiteSpace(PrimaryAddress.Line2))
                        {
                            AddressLine2 = (PrimaryAddress.City ?? string.Empty) + " " + (PrimaryAddress.State ?? string.Empty) + " " + primaryZip;
                            AddressLine3 = string.Empty;
                        }
                        else
                        {
                            AddressLine2 = PrimaryAddress.Line2;
                            AddressLine3 = (PrimaryAddress.City ?? string.Empty) + " " + (PrimaryAddress.State ?? string.Empty) + " " + primaryZip;
                        }
                    }
                    else
                    {
                        noAddress = true;
                        AddressLine1 = ResourceHandler.GetPropertyValue("lblNoAddress");
                        AddressLine2 = string.Empty;
                        AddressLine3 = string.Empty;
                    }

                    this.ProfilePictureUrl = this.HasEmployeeProfilePictureView ? data.ProfilePicture : string.Empty;

                    // Editing is allowed only when there is no pending checkpoint and the user has
                    // either the edit permission or the initiate-workflow permission. When a
                    // checkpoint id is present, it is stored for cancelling and the pending flag
                    // is raised.
                    IsEditEmployeeInfoAllowed = !data.EmployeePersonalWorkflowModel.Workflow.CheckpointInstanceUid.HasValue
                        && (Util.Instance.AccessPermissions.HasPersonalInfoEdit || Util.Instance.AccessPermissions.HasInitiatePersonalWorkflow);
                    if (data.EmployeePersonalWorkflowModel.Workflow.CheckpointInstanceUid.HasValue)
                    {
                        PersonalInfoCheckpointInstanceUid = data.EmployeePersonalWorkflowModel.Workflow.CheckpointInstanceUid.Value;
                        IsPendingEmployeeInfo = true;
                    }

                    IsEditContactInfoAllowed = !data.EmployeeContactWorkflowModel.Workflow.CheckpointInstanceUid.HasValue 
                        && (Util.Instance.AccessPermissions.HasPersonalContactInfoEdit || Util.Instance.AccessPermissions.HasInitiateContactWorkflow);
                    
                    if (data.EmployeeContactWorkflowModel.Workflow.CheckpointInstanceUid.HasValue)
                    {
                        ContactInfoCheckpointInstanceUid = data.EmployeeContactWorkflowModel.Workflow.CheckpointInstanceUid.Value;
                        IsPendingContactInfo = true;
                    }

                    // After returning from the edit view, the success toast appears only when
                    // neither section has a pending checkpoint.
                    if (_fromEditView)
                    {
                        if (!data.EmployeePersonalWorkflowModel.Workflow.CheckpointInstanceUid.HasValue && !data.EmployeeContactWorkflowModel.Workflow.CheckpointInstanceUid.HasValue)
                        {
                            AlertsHelper.ShowToast(ResourceHandler.GetPropertyValue("lbProfileEditSuccessToast"), true, true);
                        }
                    }

                    this.RefreshObj.IsNoRecordsTextVisible = false;
                }

                // Reached only on the complete-profile path, because the incomplete-data branch
                // returns earlier.
                DataLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Applies lookup lists on the main thread. A null result is ignored, and any list the
        /// result leaves null keeps its earlier value. DataLoaded is then raised.
        /// </summary>
        public void Initialize(ConstantLookupModel data)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (data == null)
                {
                    return;
                }

                if (data.PrefixList != null)
                {
                    PrefixList = data.PrefixList;
                }

                if (data.SuffixList != null)
                {
                    SuffixList = data.SuffixList;
                }

                if (data.CountryLookups != null)
                {
                    CountryLookups = data.CountryLookups;
                }

                if (data.StateLookups != null)
                {
                    StateLookups = data.StateLookups;
                }

                DataLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Stores the feature result both on this view model and in the shared access permissions,
        /// so later LoadData calls and other readers of those permissions see it.
        /// </summary>
        public void Initialize(bool hasFeature)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Util.Instance.AccessPermissions.HasViewEmployeeImmunization = hasFeature;
                this.HasImmunizationFeature = hasFeature;
            });
        }

        /// <summary>
        /// Reformats a stored number by fixed character positions. Characters 1–3 become the
        /// bracketed group, 5–7 the middle group and 8 onward the rest, and anything from position
        /// 13 becomes an extension. Inputs under 12 characters return empty. Example:
        /// "+555-1234567" gives "(555) 123-4567". "+555-1234567 89" (15 characters) becomes
        /// "+555-1234567 x89" and then "(555) 123-4567 x89". A 13-character value is cut to 12,
        /// which drops its last character.
        /// </summary>
        string FormatPhoneNumber(string phoneNumber)
        {
            if (string.IsNullOrWhiteSpace(phoneNumber))
                return string.Empty;

            if (phoneNumber.Length < 12)
                return string.Empty;

            var defaultPhone = phoneNumber;
            if (phoneNumber.Length > 13)
            {
                defaultPhone = $"{phoneNumber.Substring(0, 12)} x{phoneNumber.Substring(13)}";
            }
            else if (phoneNumber.Length > 12)
                defaultPhone = phoneNumber.Substring(0, 12);

            return $"({defaultPhone.Substring(1, 3)}) {defaultPhone.Substring(5, 3)}-{defaultPhone.Substring(8)}";
        }

        #endregion

        #region Error Handling
        /// <summary>
        /// Shared by the profile and lookup observers, so a failure of either request hides the
        /// profile and offers a refresh. The flags are set on the calling thread; only hiding the
        /// spinner goes through the main thread.
        /// </summary>
        public void HandleError(Exception exc)
        {
            this.HasMyData = false;
            this.RefreshObj.IsNoRecordsTextVisible = false;
            this.RefreshObj.DataRefresh = true;

            Device.BeginInvokeOnMainThread(() =>
            {
                if (_activityIndicator != null)
                    _activityIndicator.HideActivityIndicator();

            });
        }

        /// <summary>
        /// When the feature check fails, the view model falls back to the permission value already
        /// held, so the immunization entry keeps its earlier visibility.
        /// </summary>
        public void HandleFeatureCheckError(Exception exc)
        {
            this.HasImmunizationFeature = Util.Instance.AccessPermissions.HasViewEmployeeImmunization;

            Device.BeginInvokeOnMainThread(() =>
            {
                if (_activityIndicator != null)
                    _activityIndicator.HideActivityIndicator();
            });
        }

        #endregion


        /// <summary>
        /// Deletes only when the user answers yes. The delete runs inside the dialog callback, so
        /// this method returns before the delete finishes.
        /// </summary>
        public void ConfirmDeletePhoto()
        {
            AlertsHelper.DisplayQuestion(ResourceHandler.GetPropertyValue("DeletePhoto"), ResourceHandler.GetPropertyValue("DeletePhotoConfirmation"), ResourceHandler.GetPropertyValue("AlertOk"), ResourceHandler.GetPropertyValue("AlertNo"), async (yes) =>
            {
                if (yes)
                {
                    await DeletePhoto();
                }
            });
        }

        /// <summary>
        /// Deletes the photo for the employee id built from the selected client's ids. On HTTP 200
        /// it marks the picture as not loaded, sets the shared deleted flag and switches to the
        /// placeholder image. Any other status clears that flag and shows a failure alert. The
        /// spinner is hidden on every path, and the finally block logs the event even when the call
        /// failed.
        /// </summary>
        public async Task DeletePhoto()
        {
            try
            {
                _activityIndicator?.ShowActivityIndicator();
                _employeeProfileService = ServiceFactory.CreateEmployeeProfileService();

                var response = await _employeeProfileService.DeletePhoto(EmployeeGuidHelper.NewGuid(Util.Instance.SelectedClient.EmployeeUid, Util.Instance.SelectedClient.ClientId));
                _activityIndicator?.HideActivityIndicator();
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    IsPictureNotLoaded = true;
                    Util.Instance.ProfilePictureDeleted = true;
                    ProfilePictureUrl = "profile_placeholder";
                }
                else
                {
                    Util.Instance.ProfilePictureDeleted = false;
                    AlertsHelper.DisplayAlertWithDictionaryData("DeletePhoto", "DeletePhotoFailed", "AlertOk");
                }
            }
            catch (AppNetworkError ex)
            {
                Logger.ReportException(ex);
                _activityIndicator?.HideActivityIndicator();
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                _activityIndicator?.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("Error",
                        "UnknownError", "AlertOk");
            }
            finally
            {
                Logger.TrackEvent("User removed profile photo");
            }
        }

        /// <summary>
        /// Sends the image as a URL-safe Base64 string and returns true only on HTTP 200, which
        /// also sets the shared updated flag. Every other outcome shows an alert and returns false.
        /// A file not flagged as PNG or JPEG is renamed "ProfilePicture.jpg" before sending. The
        /// event is logged in finally even on failure.
        /// </summary>
        public async Task<bool> UploadPhoto(byte[] data, string fileName, bool isPngOrJpg)
        {
            try
            {
                if (!isPngOrJpg)
                {
                    fileName = "ProfilePicture.jpg";
                }
                _activityIndicator?.ShowActivityIndicator();
                _employeeProfileService = ServiceFactory.CreateEmployeeProfileService();

                var model = new UploadPhotoRequestModel()
                {
                    FileName = fileName,
                    ClientId = Util.Instance.SelectedClient.ClientId,
                    CompanyId = Util.Instance.SelectedClient.CompanyId,
                    EmployeeUId = (long)Util.Instance.SelectedClient.EmployeeUid,
                    File = Base64UrlEncode(data)
                };

                var response = await _employeeProfileService.UploadPhoto(model);
                _activityIndicator?.HideActivityIndicator();
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    Util.Instance.ProfilePictureUpdated = true;
                    IsPictureNotLoaded = false;
                    return true;
                }
                AlertsHelper.DisplayAlertWithDictionaryData("UpdatePhoto", "UpdatePhotoFailed", "AlertOk");
                Util.Instance.ProfilePictureUpdated = false;
                return false;

            }
            catch (AppNetworkError ex)
            {
                Logger.ReportException(ex);
                _activityIndicator?.HideActivityIndicator();
                BrideLorMainApp.DisplayNetworkError();
                return false;
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                _activityIndicator?.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("Error",
                        "UnknownError", "AlertOk");
                return false;
            }
            finally
            {
                Logger.TrackEvent("User updated profile photo");
            }
        }

        /// <summary>
        /// Produces standard Base64 with the padding removed and its two URL-unsafe characters
        /// swapped. For example, bytes 0xFB 0xFF encode to "+/8=" and come out as "-_8". Splitting
        /// on '=' and keeping the first part is enough because '=' only appears as trailing
        /// padding.
        /// </summary>
        string Base64UrlEncode(byte[] arg)
        {
            return System.Convert.ToBase64String(arg).Split('=')[0] // Remove any trailing '='s
                .Replace('+', '-') // 62nd char of encoding
                .Replace('/', '_'); // 63rd char of encoding
        }

        /// <summary>
        /// Passes each profile value to Initialize and a stream error to HandleError; completion
        /// needs no action.
        /// </summary>
        private class EmployeeProfileLoader : IObserver<EmployeeProfileWithWorkflowInfoModel>
        {
            private readonly IObservableDataHandler<EmployeeProfileWithWorkflowInfoModel> _handler;

            public EmployeeProfileLoader(IObservableDataHandler<EmployeeProfileWithWorkflowInfoModel> handler)
            {
                _handler = handler;
            }

            public void OnNext(EmployeeProfileWithWorkflowInfoModel value)
            {
                _handler.Initialize(value);
            }

            public void OnError(Exception error)
            {
                _handler.HandleError(error);
            }

            public void OnCompleted()
            {
            }
        }

        /// <summary>
        /// Follows the same pattern for lookups, and its errors also go to HandleError, so a failed
        /// lookup request hides the profile as well.
        /// </summary>
        private class LookupValuesLoader : IObserver<ConstantLookupModel>
        {
            private readonly IObservableDataHandler<ConstantLookupModel> _handler;

            public LookupValuesLoader(IObservableDataHandler<ConstantLookupModel> handler)
            {
                _handler = handler;
            }

            public void OnNext(ConstantLookupModel value)
            {
                _handler.Initialize(value);
            }

            public void OnError(Exception error)
            {
                _handler.HandleError(error);
            }

            public void OnCompleted()
            {
            }
        }

        /// <summary>
        /// Holds the concrete view model and routes errors to HandleFeatureCheckError rather than
        /// HandleError, so a failed feature check leaves the loaded profile visible.
        /// </summary>
        private class ImmunizationFeatureLoader : IObserver<bool>
        {
            private readonly MyProfileViewModel _vm;

            public ImmunizationFeatureLoader(MyProfileViewModel vm)
            {
                _vm = vm;
            }

            public void OnNext(bool value)
            {
                _vm.Initialize(value);
            }

            public void OnError(Exception error)
            {
                _vm.HandleFeatureCheckError(error);
            }

            public void OnCompleted()
            {
            }
        }
    }
}
