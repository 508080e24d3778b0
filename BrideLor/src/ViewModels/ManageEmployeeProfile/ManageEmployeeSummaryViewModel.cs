/*
 * Backs a manager's summary screen for one selected employee. The constructor copies the access
 * flags from ManageEmployeeAccess. With manage-employees access it loads the profile and starts an
 * immunization feature check; without it, it only builds a no-access message. LoadData awaits
 * FetchEmployeeData, which returns the deserialized profile on HTTP 200 and null on any other
 * status or exception; a null result goes to HandleError, and RetryCommand runs LoadData again.
 * The feature check reports back through the nested ImmunizationFeatureLoader observer.
 * OpenResourceCommand dials a phone number or opens a mail link from the loaded profile.
 */
using System;
using BrideLor.Helpers;
using BrideLor.Interfaces;
using BrideLor.Models.ManagerDashboard;
using BrideLor.Services;
using System.Windows.Input;
using Xamarin.Forms;
using BrideLor.Services.Factory;
using Newtonsoft.Json;
using System.Globalization;

namespace BrideLor.ViewModels.ManageEmployeeProfile
{
    public class ManageEmployeeSummaryViewModel : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// Refresh state shared with the view: FetchEmployeeData and LoadData's success path clear
        /// DataRefresh, and HandleError sets it to true, so the flags show which of these steps ran
        /// last.
        /// </summary>
        private RefreshObject _refreshObj;

        private ManageEmployeeAccess _employeeAccess;

        private bool _hasEmployeeAccess;

        private string _noSummaryAccessText;

        private bool _noWorkPhone;

        private bool _noWorkEmail;

        private bool _noMobilePhone;

        private bool _noJobTitle;

        private long _employeeUid;

        private bool _hasEmployeeData;

        private bool _hasImmunizationRecordsAccess;

        private string _employedSince;

        private ManageEmployeeProfileModel _manageEmployeeProfileModel;

        /// <summary>
        /// Takes "workPhone", "mobilePhone" or "workEmail" as its parameter and routes it to
        /// LoadLink; any other string does nothing.
        /// </summary>
        public Command OpenResourceCommand { get; set; }

        public RefreshObject RefreshObj
        {
            get => _refreshObj;
            set
            {
                _refreshObj = value;
                OnPropertyChanged("RefreshObj");
            }
        }

        public ManageEmployeeAccess EmployeeAccess
        {
            get => _employeeAccess;
            set
            {
                _employeeAccess = value;
                OnPropertyChanged("EmployeeAccess");
            }
        }

        public bool HasEmployeeAccess
        {
            get => _hasEmployeeAccess;
            set
            {
                _hasEmployeeAccess = value;
                OnPropertyChanged("HasEmployeeAccess");
            }
        }

        public string NoSummaryAccessText
        {
            get => _noSummaryAccessText;
            set
            {
                _noSummaryAccessText = value;
                OnPropertyChanged("NoSummaryAccessText");
            }
        }

        public bool NoWorkPhone
        {
            get => _noWorkPhone;
            set
            {
                _noWorkPhone = value;
                OnPropertyChanged("NoWorkPhone");
            }
        }

        public bool NoWorkEmail
        {
            get => _noWorkEmail;
            set
            {
                _noWorkEmail = value;
                OnPropertyChanged("NoWorkEmail");
            }
        }

        public bool NoMobilePhone
        {
            get => _noMobilePhone;
            set
            {
                _noMobilePhone = value;
                OnPropertyChanged("NoMobilePhone");
            }
        }

        public bool NoJobTitle
        {
            get => _noJobTitle;
            set
            {
                _noJobTitle = value;
                OnPropertyChanged("NoJobTitle");
            }
        }

        public long EmployeeUid
        {
            get => _employeeUid;
            set
            {
                _employeeUid = value;
                OnPropertyChanged("EmployeeUid");
            }
        }

        public bool HasEmployeeData
        {
            get => _hasEmployeeData;
            set
            {
                _hasEmployeeData = value;
                OnPropertyChanged("HasEmployeeData");
            }
        }

        /// <summary>
        /// Reruns LoadData; unlike the constructor, it does not check HasEmployeeAccess first.
        /// </summary>
        public ICommand RetryCommand { get; set; }

        /// <summary>
        /// Starts as the access flag from ManageEmployeeAccess and may later be overwritten by the
        /// feature check result, or reset to that flag when the check fails.
        /// </summary>
        public bool HasImmunizationRecordsAccess
        {
            get => _hasImmunizationRecordsAccess;
            set
            {
                _hasImmunizationRecordsAccess = value;
                OnPropertyChanged("HasImmunizationRecordsAccess");
            }
        }

        /// <summary>
        /// Built by LoadData as the localized label followed by the formatted hire date.
        /// </summary>
        public string EmployedSince
        {
            get => _employedSince;
            set
            {
                _employedSince = value;
                OnPropertyChanged("EmployedSince");
            }
        }

        public ManageEmployeeProfileModel ManageEmployeeProfileModel
        {
            get => _manageEmployeeProfileModel;
            set
            {
                _manageEmployeeProfileModel = value;
                OnPropertyChanged("ManageEmployeeProfileModel");
            }
        }

        private EmployeeInfo _employeeInfo;
        public EmployeeInfo EmployeeInfo
        {
            get => _employeeInfo;
            set
            {
                _employeeInfo = value;
                OnPropertyChanged("EmployeeInfo");
            }
        }


        #endregion

        public ManageEmployeeSummaryViewModel(EmployeeInfo selectedEmployee, ManageEmployeeAccess employeeAccess)
        {
            EmployeeAccess = employeeAccess;
            EmployeeInfo = selectedEmployee;

            // These two access flags decide whether the constructor loads any data and starts the
            // feature check.
            HasEmployeeAccess = employeeAccess.HasManageEmployees;
            HasImmunizationRecordsAccess = employeeAccess.HasManageImmunization;
            EmployeeUid = selectedEmployee.EmployeeUid;
            // RefreshObj must exist before LoadData runs, because FetchEmployeeData writes its
            // flags before the request.
            RefreshObj = new RefreshObject();
            RetryCommand = new Command(LoadData);
            HasEmployeeData = false;
            OpenResourceCommand = new Command<string>(LoadLink);

            // Only with access is the profile requested; otherwise HasEmployeeData stays false and
            // the view gets the text below instead.
            if (HasEmployeeAccess)
            {
                NoSummaryAccessText = string.Empty;
                LoadData();
            }
            else
            {
                // A null first or last name becomes empty through the null-conditional call and
                // concatenation, so FirstName "Ann" with LastName null gives "Ann " as the format
                // argument.
                NoSummaryAccessText = string.Format(ResourceHandler.GetPropertyValue("NoAccessToEmployeeSummary"),
                    selectedEmployee.FirstName?.Trim() + " " + selectedEmployee.LastName?.Trim());
            }

            // The check's result arrives through the observer, possibly after the constructor has
            // returned, so HasImmunizationRecordsAccess can change later.
            if (HasEmployeeAccess)
                ServiceFactory.CreateImmunizationService()
                    .ImmunizationFeatureCheck(Util.Instance.SelectedClient.CompanyId)
                    .Subscribe(new ImmunizationFeatureLoader(this));
        }

        /// <summary>
        /// Called from the constructor and from RetryCommand. A non-null profile fills the model,
        /// the blank-field flags and the hire-date text, then clears the refresh flags and sets
        /// HasEmployeeData; a null result calls HandleError.
        /// </summary>
        private async void LoadData()
        {
            var manageEmployeeProfile = await FetchEmployeeData();
            if (manageEmployeeProfile != null)
            {
                ManageEmployeeProfileModel = manageEmployeeProfile;

                // Blank here includes whitespace-only values, so a JobTitle of "  " also sets
                // NoJobTitle.
                NoJobTitle = string.IsNullOrWhiteSpace(manageEmployeeProfile.JobTitle);
                NoWorkEmail = string.IsNullOrWhiteSpace(manageEmployeeProfile.WorkEmail);
                NoWorkPhone = string.IsNullOrWhiteSpace(manageEmployeeProfile.WorkPhone);
                NoMobilePhone = string.IsNullOrWhiteSpace(manageEmployeeProfile.Person.MobilePhone);
                // The date is formatted as abbreviated month, two-digit day and four-digit year,
                // in the culture named by BrideLorMainApp.Language. A null HireDate leaves just the
                // label and a trailing space.
                var formattedDate = ManageEmployeeProfileModel.HireDate?.ToString("MMM dd, yyyy",
                    new CultureInfo(BrideLorMainApp.Language));
                EmployedSince = $"{ResourceHandler.GetPropertyValue("lblEmployedSince")} {formattedDate}";
                // Publishes the loaded profile as Util.Instance.SelectedEmployee, replacing
                // whatever employee was stored there before.
                Util.Instance.SelectedEmployee = ManageEmployeeProfileModel;

                RefreshObj.DataRefresh = false;
                RefreshObj.IsNoRecordsTextVisible = false;
                HasEmployeeData = true;
            }
            else
            {
                HandleError();
            }
        }

        /// <summary>
        /// Sets the loading flags, then requests the profile by client id and employee uid as
        /// strings. Only a 200 response is deserialized; every other status and both exception
        /// branches log where they apply and return null, so LoadData only has to check for null.
        /// </summary>
        private async System.Threading.Tasks.Task<ManageEmployeeProfileModel> FetchEmployeeData()
        {
            try
            {
                RefreshObj.DataRefresh = false;
                RefreshObj.IsNoRecordsTextVisible = true;
                var response = await ServiceFactory.CreateManageEmployeesService().GetManageEmployeeProfileAsync(Util.Instance.SelectedClient.ClientId.ToString(),EmployeeUid.ToString());
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    // Reads the body by blocking on ReadAsStringAsync().Result, not by awaiting
                    // it.
                    return JsonConvert.DeserializeObject<ManageEmployeeProfileModel>(response.Content.ReadAsStringAsync().Result);
                }
                return null;
            }
            catch (AppNetworkError exc)
            {
                Logger.ReportException(exc);
                return null;
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
                return null;
            }
        }

        /// <summary>
        /// Hides the profile data and switches RefreshObj to its refresh state; LoadData calls it
        /// whenever FetchEmployeeData returns null.
        /// </summary>
        public void HandleError()
        {
            HasEmployeeData = false;
            RefreshObj.DataRefresh = true;
            RefreshObj.IsNoRecordsTextVisible = false;
        }

        /// <summary>
        /// Called by ImmunizationFeatureLoader.OnNext; the update is posted to the main thread
        /// because the observable may call back on another thread.
        /// </summary>
        public void Initialize(bool hasFeature)
        {
            Device.BeginInvokeOnMainThread(() => { HasImmunizationRecordsAccess = hasFeature; });
        }

        /// <summary>
        /// On a failed feature check, falls back to the manage-immunization access flag; the
        /// exception itself is not used.
        /// </summary>
        public void HandleFeatureCheckError(Exception exc)
        {
            HasImmunizationRecordsAccess = EmployeeAccess.HasManageImmunization;
        }

        /// <summary>
        /// Empty numbers or emails return without any action. The phone branch picks WorkPhone or
        /// Person.MobilePhone from the same parameter check used for the empty test.
        /// </summary>
        private void LoadLink(string commandParams)
        {
            if (commandParams.Equals("workPhone") || commandParams.Equals("mobilePhone"))
            {
                if (commandParams.Equals("workPhone") && string.IsNullOrEmpty(ManageEmployeeProfileModel.WorkPhone)
                    || commandParams.Equals("mobilePhone") && string.IsNullOrEmpty(ManageEmployeeProfileModel
                        .Person.MobilePhone))
                    return;
                DependencyService.Get<IPhoneDialer>().DialPhone(commandParams.Equals("workPhone")
                    ? ManageEmployeeProfileModel.WorkPhone
                    : ManageEmployeeProfileModel.Person.MobilePhone);
            }
            else if (commandParams.Equals("workEmail"))
            {
                if (string.IsNullOrEmpty(ManageEmployeeProfileModel.WorkEmail))
                    return;
                // Opens a "mailto:" URI with the work email, for example "mailto:" plus the stored
                // address, through the platform.
                Device.OpenUri(new Uri("mailto:" + ManageEmployeeProfileModel.WorkEmail));
            }
        }

        /// <summary>
        /// Adapts the view model to IObserver&lt;bool&gt;: OnNext forwards the feature flag to
        /// Initialize, OnError goes to HandleFeatureCheckError, and OnCompleted does nothing.
        /// </summary>
        class ImmunizationFeatureLoader : IObserver<bool>
        {
            private readonly ManageEmployeeSummaryViewModel _vm;

            public ImmunizationFeatureLoader(ManageEmployeeSummaryViewModel vm)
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
