/*
 * Loads one employee's directory profile and exposes its fields for display. The caller sets
 * EmployeeId and the visibility flags, then calls LoadData, which subscribes to the directory
 * service's profile stream through EmployeeProfileLoader. OnNext runs Initialize on the main
 * thread, which fills only the fields whose visibility flag is already set and then raises
 * DataLoaded. OnError runs HandleError, which clears the ids and turns on the retry state.
 * FormatPhoneNumber turns a work phone of 10 or 11 characters into a dashed number.
 */
using BrideLor.Helpers;
using BrideLor.Interfaces;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using System;
using System.Linq;
using Xamarin.Forms;

namespace BrideLor
{
    public class EmployeeProfileViewModel : ViewModelBase, IObservableDataHandler<DirectoryEmployeeProfileModel>
    {
        #region Private Variables

        private readonly IActivityIndicator _activityIndicator;
        /// <summary>
        /// Id passed to the service by LoadData, so it must be set before that call; HandleError
        /// clears it.
        /// </summary>
        public String EmployeeId;
        /// <summary>
        /// Filled from the loaded profile by Initialize so it is available once DataLoaded fires;
        /// HandleError clears it.
        /// </summary>
        public String ManagerId;
        #endregion

        private RefreshObject _refreshObj;

        public RefreshObject RefreshObj
        {
            get { return _refreshObj; }
            private set
            {
                _refreshObj = value;
                OnPropertyChanged("RefreshObj");
            }
        }
        private bool _hasEmployeeData;
        public bool HasEmployeeData
        {
            get { return _hasEmployeeData; }
            set
            {
                _hasEmployeeData = value;
                OnPropertyChanged("HasEmployeeData");
            }
        }
        /// <summary>
        /// Flags for a profile with no usable work phone, work email or manager. noWorkPhone and
        /// noWorkEmail are only updated while the matching field is visible.
        /// </summary>
        public bool noWorkPhone;
        public bool noWorkEmail;
        public bool noManager;

        private string _noRecordsText;
        public string NoRecordsText
        {
            get { return _noRecordsText; }
            private set
            {
                _noRecordsText = value;
                OnPropertyChanged("NoRecordsText");
            }
        }
        private string _workPhoneNumberExtension;
        public string WorkPhoneNumberExtension
        {
            get { return _workPhoneNumberExtension; }
            private set
            {
                _workPhoneNumberExtension = value;
                OnPropertyChanged("WorkPhoneNumberExtension");
            }
        }
        private string _workPhone;
        public string WorkPhone
        {
            get { return _workPhone; }
            private set
            {
                _workPhone = value;
                OnPropertyChanged("WorkPhone");
            }
        }
        private bool _isWorkPhoneVisible;
        public bool IsWorkPhoneVisible
        {
            get { return _isWorkPhoneVisible; }
            set
            {
                _isWorkPhoneVisible = value;
                OnPropertyChanged("IsWorkPhoneVisible");
            }
        }
        private string _workLocation;
        public string WorkLocation
        {
            get { return _workLocation; }
            set
            {
                _workLocation = value;
                OnPropertyChanged("WorkLocation");
            }
        }
        private bool _isWorkLocationVisible;
        public bool IsWorkLocationVisible
        {
            get { return _isWorkLocationVisible; }
            set
            {
                _isWorkLocationVisible = value;
                OnPropertyChanged("IsWorkLocationVisible");
            }
        }
        private string _workEmail;
        public string WorkEmail
        {
            get { return _workEmail; }
            set
            {
                _workEmail = value;
                OnPropertyChanged("WorkEmail");
            }
        }
        private bool _isWorkEmailVisible;
        public bool IsWorkEmailVisible
        {
            get { return _isWorkEmailVisible; }
            set
            {
                _isWorkEmailVisible = value;
                OnPropertyChanged("IsWorkEmailVisible");
            }
        }
        private string _department;
        public string Department
        {
            get { return _department; }
            set
            {
                _department = value;
                OnPropertyChanged("Department");
            }
        }
        private bool _isDepartmentVisible;
        public bool IsDepartmentVisible
        {
            get { return _isDepartmentVisible; }
            set
            {
                _isDepartmentVisible = value;
                OnPropertyChanged("IsDepartmentVisible");
            }
        }
        private string _jobTitle;
        public string JobTitle
        {
            get { return _jobTitle; }
            set
            {
                _jobTitle = value;
                OnPropertyChanged("JobTitle");
            }
        }
        private bool _isJobTitleVisible;
        public bool IsJobTitleVisible
        {
            get { return _isJobTitleVisible; }
            set
            {
                _isJobTitleVisible = value;
                OnPropertyChanged("IsJobTitleVisible");
            }
        }
        private string _employeeName;
        public string EmployeeName
        {
            get { return _employeeName; }
            set
            {
                _employeeName = value;
                OnPropertyChanged("EmployeeName");
            }
        }
        private string _managerName;
        public string ManagerName
        {
            get { return _managerName; }
            set
            {
                _managerName = value;
                OnPropertyChanged("ManagerName");
            }
        }
        private string _profilePictureUrl;
        public string ProfilePictureUrl
        {
            get { return _profilePictureUrl; }
            set
            {
                _profilePictureUrl = value;
                OnPropertyChanged("ProfilePictureUrl");
            }
        }

        private bool _isProfilePictureVisible;
        public bool IsProfilePictureVisible
        {
            get => _isProfilePictureVisible;
            set
            {
                _isProfilePictureVisible = value;
                OnPropertyChanged(nameof(IsProfilePictureVisible));
            }
        }

        private bool _isSeparatorOneVisible;
        private bool _isSeparatorTwoVisible;

        public bool IsSeparatorOneVisible
        {
            get { return _isSeparatorOneVisible; }
            set
            {
                _isSeparatorOneVisible = value;
                OnPropertyChanged(nameof(IsSeparatorOneVisible));
            }
        }

        public bool IsSeparatorTwoVisible
        {
            get { return _isSeparatorTwoVisible; }
            set
            {
                _isSeparatorTwoVisible = value;
                OnPropertyChanged(nameof(IsSeparatorTwoVisible));
            }
        }

        /// <summary>
        /// Raised on the main thread after a profile with an Id has been applied. It is not raised
        /// when the profile is missing or the load fails.
        /// </summary>
        public EventHandler DataLoaded { get; set; }

        /// <summary>
        /// RefreshObj is created here so it exists before LoadData sets its flags. Initialize and
        /// HandleError only ever hide the activity indicator fetched here.
        /// </summary>
        public EmployeeProfileViewModel()
        {
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            RefreshObj = new RefreshObject();

            RefreshObj.ErrorText = ResourceHandler.GetControlValue("lblEmployeeProfileRefreshError");
        }
        /// <summary>
        /// Puts the view into its loading state and subscribes for the profile of EmployeeId; it
        /// returns before any data arrives.
        /// </summary>
        public void LoadData()
        {
            NoRecordsText = ResourceHandler.GetPropertyValue("LoadingEmployeeProfile");
            RefreshObj.DataRefresh = false;
            RefreshObj.IsNoRecordsTextVisible = true;
            try
            {
                // A new service is created on each call, and results come back through
                // EmployeeProfileLoader into Initialize or HandleError.
                ServiceFactory.CreateCompanyDirectoryService().GetEmployeeProfile(EmployeeId).Subscribe(new EmployeeProfileLoader(this));
            }
            catch (AppNetworkError exc)
            {
                // A network failure while subscribing shows the app-wide network error and also
                // enters the retry state through HandleError.
                Logger.ReportException(exc);

                BrideLorMainApp.DisplayNetworkError();
                HandleError(exc);
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
                HandleError(exc);
            }
        }

        /// <summary>
        /// Observer that forwards to any IObservableDataHandler. Here it is given this view model,
        /// so OnNext reaches Initialize and OnError reaches HandleError.
        /// </summary>
        private class EmployeeProfileLoader : IObserver<DirectoryEmployeeProfileModel>
        {
            IObservableDataHandler<DirectoryEmployeeProfileModel> _handler;

            public EmployeeProfileLoader(IObservableDataHandler<DirectoryEmployeeProfileModel> handler)
            {
                _handler = handler;
            }

            public void OnNext(DirectoryEmployeeProfileModel value) => _handler.Initialize(value);

            public void OnError(Exception error) => _handler.HandleError(error);

            public void OnCompleted() { }
        }
        public void Initialize(DirectoryEmployeeProfileModel data)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // Cleared first so the profile stays hidden unless a valid record arrives.
                HasEmployeeData = false;

                // A null profile or one without an Id counts as not found. The no-record text is
                // shown, since IsNoRecordsTextVisible is still true from LoadData, the indicator
                // is hidden and DataLoaded is not raised.
                if (data == null || data.Id == null)
                {
                    NoRecordsText = ResourceHandler.GetPropertyValue("NoEmployeeProfileRecord");
                    _activityIndicator?.HideActivityIndicator();
                    return;
                }
                else
                {
                    RefreshObj.IsNoRecordsTextVisible = false;
                    HasEmployeeData = true;

                    // Joins first and last name with one space; a null part is treated as an empty
                    // string.
                    EmployeeName = data.FirstName + " " + data.LastName;

                    // Each optional field is filled only when its visibility flag is already true,
                    // and otherwise keeps its earlier value. Missing values are replaced by
                    // localized placeholder text.
                    if (IsJobTitleVisible)
                    {
                        JobTitle = string.IsNullOrEmpty(data.JobTitle) ? ResourceHandler.GetPropertyValue("lblNoJobTitle") : data.JobTitle;
                    }
                    // The manager case is decided by ManagerId, not by the name. With no ManagerId
                    // the name shows the not-available text and noManager is set.
                    ManagerName = string.IsNullOrEmpty(data.ManagerId) ? ResourceHandler.GetPropertyValue("lblNA") : data.ManagerName;
                    this.noManager = string.IsNullOrEmpty(data.ManagerId) ? true : false;

                    if (IsDepartmentVisible)
                    {
                        if (!string.IsNullOrEmpty(data.DepartmentCode))
                        {
                            // For example, code "D10" with description "Sales" gives "D10 -
                            // Sales". With no code the not-available text is used, even if a
                            // description exists.
                            this.Department = string.Format("{0} - {1}", data.DepartmentCode, data.DepartmentDescription);
                        }
                        else
                        {
                            this.Department = ResourceHandler.GetPropertyValue("lblNA");
                        }
                    }
                    if (IsWorkLocationVisible)
                    {
                        WorkLocation = string.IsNullOrEmpty(data.WorkLocation) ? ResourceHandler.GetPropertyValue("lblNA") : data.WorkLocation;
                    }
                    // Stored even when empty, so for an employee without a manager ManagerId is
                    // null or empty.
                    ManagerId = data.ManagerId;

                    if (IsWorkPhoneVisible)
                    {
                        FormatPhoneNumber(data);
                    }
                    if (IsWorkEmailVisible)
                    {
                        WorkEmail = string.IsNullOrEmpty(data.WorkEmail) ? ResourceHandler.GetPropertyValue("lblNoWorkEmail") : data.WorkEmail;
                        noWorkEmail = string.IsNullOrEmpty(data.WorkEmail) ? true : false;
                    }

                    // The picture URL is taken only when none is set yet and pictures are enabled,
                    // so a URL assigned earlier is kept.
                    if (string.IsNullOrEmpty(ProfilePictureUrl) && IsProfilePictureVisible)
                    {
                        ProfilePictureUrl = data.ProfilePicture;
                    }

                    // Separator one shows when department or work location is visible; separator
                    // two shows when work email or work phone is visible.
                    if (!(IsDepartmentVisible) && !(IsWorkLocationVisible))
                    {
                        IsSeparatorOneVisible = false;
                    }
                    else
                    {
                        IsSeparatorOneVisible = true;
                    }

                    if (!(IsWorkEmailVisible) && !(IsWorkPhoneVisible))
                    {
                        IsSeparatorTwoVisible = false;
                    }
                    else
                    {
                        IsSeparatorTwoVisible = true;
                    }
                }
                DataLoaded?.Invoke(this, EventArgs.Empty);
            });
        }
        /// <summary>
        /// Checks the character count, not the digit count: only 10 or 11 characters are accepted.
        /// A value with dashes, such as "123-456-7890" with 12 characters, gets the no-work-phone
        /// text.
        /// </summary>
        private void FormatPhoneNumber(DirectoryEmployeeProfileModel profile)
        {
            if (String.IsNullOrEmpty(profile.WorkPhone)) //no work phone
            {
                WorkPhone = ResourceHandler.GetPropertyValue("lblNoWorkPhone");
                noWorkPhone = true;
                WorkPhoneNumberExtension = string.Empty;
                return;
            }
            else if (profile.WorkPhone.Length != 10 && profile.WorkPhone.Length != 11) //phone number incorrect length, cannot format number
            {
                WorkPhone = ResourceHandler.GetPropertyValue("lblNoWorkPhone");
                WorkPhoneNumberExtension = string.Empty;
                noWorkPhone = true;
                return;
            }

            // An 11-character value drops its first character, so "11234567890" becomes
            // "1234567890", which is then split 3-3-4 into "123-456-7890".
            var number = profile.WorkPhone.Length == 10 ? profile.WorkPhone : profile.WorkPhone.Substring(1, 10); //drop the leading digit of an 11-digit number

            WorkPhone = number.Substring(0, 3) + "-" + number.Substring(3, 3) + "-" + number.Substring(6, 4);
            noWorkPhone = false;

            // An extension, if present, follows the localized extension label and a space; with no
            // extension this property is empty.
            WorkPhoneNumberExtension = String.IsNullOrEmpty(profile.WorkPhoneNumberExtension) ? string.Empty : String.Format(String.Concat(ResourceHandler.GetPropertyValue("lblExtension"), " {0}"), profile.WorkPhoneNumberExtension);
        }

        /// <summary>
        /// Clears both ids so no earlier profile's ids remain, hides the indicator on the main
        /// thread and turns on the retry state. The no-records text is hidden so only the retry
        /// view shows.
        /// </summary>
        public void HandleError(Exception exc)
        {
            HasEmployeeData = false;
            ManagerId = string.Empty;
            EmployeeId = string.Empty;
            Device.BeginInvokeOnMainThread(() =>
            {
                _activityIndicator?.HideActivityIndicator();
            });
            RefreshObj.IsNoRecordsTextVisible = false;
            RefreshObj.DataRefresh = true;

        }
    }
}
