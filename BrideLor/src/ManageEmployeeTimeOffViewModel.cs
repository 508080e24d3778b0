namespace BrideLor
{
    using FFImageLoading.Helpers;
    using FFImageLoading.Svg.Forms;
    using BrideLor.Models.Auth;
    using BrideLor.Models.ManageTimeOff;
    using BrideLor.Models.ManagerDashboard;
    using BrideLor.Services.Factory;
    using BrideLor.ViewModels;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using Xamarin.Forms;

    /// <summary>
    /// This is a view model class for manage time off screen
    /// </summary>
    public class ManageEmployeeTimeOffViewModel : ViewModelBase
    {
        /// <summary>
        /// The time off request the user tapped last
        /// </summary>
        public ManageTimeOffRequest selectedRequest;
        private bool _hasTimeOffAccess;
        private string _noTimeOffAccessText;
        private string _pendingRequests;
        private string _approvedRequests;
        private bool _hasPendingRequests;
        private bool _hasApprovedRequests;
        private bool _hasTimeOffData;
        private long _employeeUId;
        private List<ManageTimeOffRequest> _employeePendingRequests;
        private List<ManageTimeOffRequest> _employeeApprovedRequests;
        private RefreshObject _refreshObj;

        /// <summary>
        /// Open manager-request-details page command handle
        /// </summary>
        public Command RequestTappedCommand { get; private set; }

        /// <summary>
        /// Event to pass selected request to the upper view
        /// </summary>
        public EventHandler RequestTapped { get; set; }

        /// <summary>
        /// Property to check whether logged in user has access to view employee's time off
        /// </summary>
        public bool HasTimeOffAccess
        {
            get
            {
                return _hasTimeOffAccess;
            }

            set
            {
                _hasTimeOffAccess = value;
                OnPropertyChanged("HasTimeOffAccess");
            }
        }

        /// <summary>
        /// Property for "No access message" header
        /// </summary>
        public string NoTimeOffAccessText
        {
            get { return _noTimeOffAccessText; }
            set { _noTimeOffAccessText = value; OnPropertyChanged("NoTimeOffAccessText"); }
        }

        /// <summary>
        /// Header text representation
        /// </summary>
        public string PendingRequests
        {
            get { return _pendingRequests; }
            set { _pendingRequests = value; OnPropertyChanged("PendingRequests"); }
        }

        /// <summary>
        /// Header text representation
        /// </summary>
        public string ApprovedRequests
        {
            get { return _approvedRequests; }
            set { _approvedRequests = value; OnPropertyChanged("ApprovedRequests"); }
        }

        /// <summary>
        /// Property to show "pending header"
        /// </summary>
        public bool HasPendingRequests
        {
            get { return _hasPendingRequests; }
            set { _hasPendingRequests = value; OnPropertyChanged("HasPendingRequests"); }
        }

        /// <summary>
        /// Property to show "approved header"
        /// </summary>
        public bool HasApprovedRequests
        {
            get { return _hasApprovedRequests; }
            set { _hasApprovedRequests = value; OnPropertyChanged("HasApprovedRequests"); }
        }

        /// <summary>
        /// List of employee's pending requests
        /// </summary>
        public List<ManageTimeOffRequest> EmployeePendingRequests
        {
            get
            {
                return _employeePendingRequests;
            }

            set
            {
                _employeePendingRequests = value;
                OnPropertyChanged("EmployeePendingRequests");
            }
        }

        /// <summary>
        /// List of employee's approved requests
        /// </summary>
        public List<ManageTimeOffRequest> EmployeeApprovedRequests
        {
            get
            {
                return _employeeApprovedRequests;
            }

            set
            {
                _employeeApprovedRequests = value;
                OnPropertyChanged("EmployeeApprovedRequests");
            }
        }

        /// <summary>
        /// RefreshObj is to accommodate error and no records in "Page_Header"
        /// </summary>
        public RefreshObject RefreshObj
        {
            get
            {
                return this._refreshObj;
            }

            set
            {
                this._refreshObj = value;
                this.OnPropertyChanged("RefreshObj");
            }
        }

        /// <summary>
        /// Property for allowing view time off-related sections or display an error with refresh button
        /// </summary>
        public bool HasTimeOffData
        {
            get
            {
                return _hasTimeOffData;
            }

            set
            {
                _hasTimeOffData = value;
                OnPropertyChanged("HasTimeOffData");
            }
        }

        /// <summary>
        /// Bound to "Page_Header" error refresh button tap event
        /// </summary>
        public ICommand RetryCommand { get; private set; }

        /// <summary>
        /// Method to load all data and set/initialiaze properties to be binded
        /// </summary>
        /// <param name="employeeRequests">Time off requests list from ManageDashboradViewModel</param>
        /// <param name="employeeInfo">EmployeeInfo from ManageDashboradViewModel</param>
        /// <param name="hasTimeOffAccess">Bool property indicating whether logged in user has access to employee's time off</param>
        /// <param name="hasRecordedAbsence">Bool property indicating whether should to refresh Time off data after employee timeoff edits</param>
        public ManageEmployeeTimeOffViewModel(List<ManageTimeOffRequest> employeeRequests, EmployeeInfo employeeInfo, bool hasTimeOffAccess, bool hasRecordedAbsence)
        {
            // employeeInfo must not be null; it is read before the access check, so a null throws
            // even for users without access.
            this._employeeUId = employeeInfo.EmployeeUid;           

            this.HasTimeOffAccess = hasTimeOffAccess;
            // Starting state: sections hidden, no-records text shown and no error until a load
            // finishes.
            this.RefreshObj = new RefreshObject();
            this.RefreshObj.ErrorText = ResourceHandler.GetControlValue("lblManageTimeOffDetailsRefreshError");
            this.RefreshObj.DataRefresh = false;
            this.RefreshObj.IsNoRecordsTextVisible = true;
            this.HasTimeOffData = false;

            // Without access nothing is loaded, and RetryCommand and RequestTappedCommand stay
            // null.
            if (!this.HasTimeOffAccess)
            {
                // A null first or last name becomes empty in the concatenation, so the name still
                // has one separating space.
                this.NoTimeOffAccessText = string.Format(ResourceHandler.GetPropertyValue("NoAccessToEmployeeTimeOff"), employeeInfo.FirstName?.Trim() + " " + employeeInfo.LastName?.Trim());
            }
            else
            {
                // After the employee's time off was edited, the passed list may be stale, so fresh
                // data is fetched from the server instead.
                if (!hasRecordedAbsence)
                {
                    this.LoadTimeOffRequests(employeeRequests);
                }
                else
                {
                    // Runs as async void, so the constructor returns before the fetch ends; its
                    // failures are handled inside and never reach the caller.
                    RefreshTimeOffDetailsForManager();
                }

                this.RetryCommand = new Command(this.RefreshTimeOffDetailsForManager);

                this.RequestTappedCommand = new Command((param) =>
                {
                    // The parameter must be a ManageTimeOffRequest or null; any other type throws
                    // here. Listeners read selectedRequest, because the event carries no
                    // arguments.
                    this.selectedRequest = (ManageTimeOffRequest)param;
                    this.RequestTapped?.Invoke(this, EventArgs.Empty);
                });
            }
        }

        /// <summary>
        /// Refresh time off details for selected employee
        /// </summary>
        private async void RefreshTimeOffDetailsForManager()
        {
            try
            {
                // Returns to the loading state before awaiting, so a retry first hides the error
                // and any earlier sections.
                this.RefreshObj.DataRefresh = false;
                this.RefreshObj.IsNoRecordsTextVisible = true;
                this.HasTimeOffData = false;
                var manageTimeOffRequests = await ServiceFactory.CreateTimeOffService().GetManagerTimeOffRequestsNoCache(Util.Instance.SelectedClient.ClientId, 6);
                // An empty result is shown as an error with retry, not as empty lists. A null
                // result throws in Any and also ends in HandleError through the general catch.
                if (manageTimeOffRequests.Any())
                {
                    // Save for phone orientation changes
                    Util.Instance.ManageTimeOffRequests = manageTimeOffRequests;

                    var managerTimeOffRequets = Util.Instance.ManageTimeOffRequests ?? new List<ManageTimeOffRequest>();
                    // Requests carry a Guid, so the employee's numeric id is turned into the same
                    // form, together with the selected client, before matching.
                    var employeeId = EmployeeGuidHelper.NewGuid(_employeeUId, Util.Instance.SelectedClient?.ClientId);
                    // If nothing matches, the screen shows zero counts rather than an error.
                    var employeeRequests = managerTimeOffRequets.Where(e => e.EmployeeId == employeeId).ToList();

                    // save lists of data
                    this.LoadTimeOffRequests(employeeRequests);
                }
                else
                {
                    this.HandleError();
                }
            }
            catch (AppNetworkError e)
            {
                this.HandleError();
                Logger.ReportException(e);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception e)
            {
                this.HandleError();
                Logger.ReportException(e);
            }
        }

        /// <summary>
        /// Generate and assign binding data
        /// </summary>
        /// <param name="employeeRequests">List of time off request for desired employee</param>
        public void LoadTimeOffRequests(List<ManageTimeOffRequest> employeeRequests)
        {
            // A null list is treated as empty: both counts become 0 and both headers are hidden.
            employeeRequests = employeeRequests ?? new List<ManageTimeOffRequest>();
            // Status match is exact and case-sensitive. Comparing against today's local date keeps
            // a request that ends today; one whose ToDate was yesterday is dropped, even late in
            // that day.
            this.EmployeeApprovedRequests = employeeRequests.Where(r => r.StatusCode == "Approved" && r.ToDate >= DateTime.Now.Date).ToList();
            // Pending requests are kept whatever their dates.
            this.EmployeePendingRequests = employeeRequests.Where(r => r.StatusCode == "Pending").ToList();
            // The count fills the resource format, e.g. 3 pending requests give the text with 3 in
            // it.
            this.PendingRequests = string.Format(ResourceHandler.GetControlValue("lblPendingRequests"), this.EmployeePendingRequests.Count);
            this.ApprovedRequests = string.Format(ResourceHandler.GetControlValue("lblApprovedRequests"), this.EmployeeApprovedRequests.Count);
            this.HasPendingRequests = this.EmployeePendingRequests.Count > 0;
            this.HasApprovedRequests = this.EmployeeApprovedRequests.Count > 0;
            // Set after the lists and headers so the sections appear with their data already in
            // place.
            this.HasTimeOffData = true;
            this.RefreshObj.IsNoRecordsTextVisible = false;
        }

        /// <summary>
        /// Error handling method. View will show error message with refresh button
        /// </summary>
        private void HandleError()
        {
            // Error state: sections and no-records text hidden, and DataRefresh shows the error
            // with its refresh button.
            this.HasTimeOffData = false;
            this.RefreshObj.IsNoRecordsTextVisible = false;
            this.RefreshObj.DataRefresh = true;
        }
    }
}
