using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Windows.Input;
using System.Net;
using Xamarin.Forms;
using System.Net.Http;
using Newtonsoft.Json;
using System.Linq;
using BrideLor.Services.Factory;
using BrideLor.Services;

namespace BrideLor
{
    /// <summary>
    /// Loads employees page by page, either direct reports only or all employees of the selected
    /// client. The page after the visible ones is fetched ahead into dm, so scrolling can append it
    /// without waiting.
    /// </summary>
    public class MyTeamViewModel : BrideLor.ViewModels.ViewModelBase
    {
        private ObservableRangeCollection<MyTeamModel> _myTeam;
        private bool _isRefreshing;
        private MyTeamModel _selectedEmployee;
        private bool _hasData;
        private bool _directReportsOnly;
        private string _noRecordsText;
        private RefreshObject _refreshObj;
        private readonly IManageEmployeesService _manageEmployeesService;
        private bool _isDataLoadingError = false;
        private bool _isFetchingNextPage;
        private bool _skipCachedFirstPage;
        /// <summary>
        /// Holds the page fetched ahead, one page beyond what MyTeam shows. LoadOnDemandData
        /// appends it and then refills it.
        /// </summary>
        public List<MyTeamModel> dm; //dm = data for the load more data
        public ICommand RefreshCommand { get; set; }
        public ICommand ReloadCommand { get; set; }

        public ObservableRangeCollection<MyTeamModel> MyTeam
        {
            get { return _myTeam; }
            set
            {
                _myTeam = value;
                OnPropertyChanged(nameof(MyTeam));
            }
        }

        public MyTeamModel SelectedEmployee
        {
            get { return _selectedEmployee; }
            set
            {
                _selectedEmployee = value;
                OnPropertyChanged(nameof(SelectedEmployee));
            }
        }

        public bool GetNextPage{
            get { return _getNextPage; }
            set{
                _getNextPage = value;
                OnPropertyChanged(nameof(GetNextPage));
            }
        }
        public bool HasData
        {
            get { return _hasData; }
            set
            {
                _hasData = value;
                OnPropertyChanged(nameof(HasData));
            }
        }

        public bool DirectReportsOnly
        {
            get { return _directReportsOnly; }
            set
            {
                _directReportsOnly = value;
                OnPropertyChanged(nameof(DirectReportsOnly));
            }
        }

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            private set
            {
                _isRefreshing = value;
                OnPropertyChanged(nameof(IsRefreshing));
            }
        }

        public RefreshObject RefreshObj
        {
            get { return _refreshObj; }
            set
            {
                _refreshObj = value;
                OnPropertyChanged(nameof(RefreshObj));
            }
        }

        public string NoRecordsText
        {
            get { return _noRecordsText; }
            set
            {
                _noRecordsText = value;
                OnPropertyChanged(nameof(NoRecordsText));
            }
        }
        /// <summary>
        /// Becomes false once a fetched-ahead page comes back empty, which stops all later appends.
        /// A pull to refresh, which loads page 1 afresh, sets it back, as the GetNextPage setter can.
        /// </summary>
        private bool _getNextPage = true;
        /// <summary>
        /// The last page requested. HandleError reads it to tell a first-page failure from a
        /// later-page failure.
        /// </summary>
        private int PAGE_NUMBER = 1;

        public MyTeamViewModel(bool directReportsOnly)
        {
            HasData = false;

            _directReportsOnly = directReportsOnly;

            RefreshObj = new RefreshObject
            {
                ErrorText = ResourceHandler.GetControlValue("lblMyTeamRefreshError"),
                DataRefresh = false
            };

            if(_directReportsOnly){
                NoRecordsText = ResourceHandler.GetPropertyValue("LoadingMyTeam");            
            } else {
                NoRecordsText = ResourceHandler.GetPropertyValue("LoadingManageEmployees");            
            }

            RefreshObj.IsNoRecordsTextVisible = true;

            RefreshCommand = new Command(async () =>
            {
                await RefreshData();
            });

            ReloadCommand = new Command(async () =>
            {
                await ReloadData();
            });

            dm = new List<MyTeamModel>();
            _manageEmployeesService = ServiceFactory.CreateManageEmployeesService();
            // Not awaited. LoadData catches its own exceptions, and the loading text stays visible
            // until it finishes.
            LoadData();
        }

        public async Task RefreshData()
        {
            IsRefreshing = true;
            _skipCachedFirstPage = true;
            _getNextPage = true;
            await LoadData();
            _skipCachedFirstPage = false;
            IsRefreshing = false;
        }

        public async Task ReloadData()
        {
            // Hides the retry state and shows the loading text again before fetching.
            RefreshObj.DataRefresh = false;

            if(_directReportsOnly){
                NoRecordsText = ResourceHandler.GetPropertyValue("LoadingMyTeam");            
            } else {
                NoRecordsText = ResourceHandler.GetPropertyValue("LoadingManageEmployees");            
            }
            RefreshObj.IsNoRecordsTextVisible = true;
            await LoadData();
        }

        public async Task LoadData()
        {
            try
            {
                // Clear and Reset everything
                PAGE_NUMBER = 1;
                _isDataLoadingError = false;
                // Page 1 may come from the Util cache instead of the service.
                var employee = await GetEmployeesData(PAGE_NUMBER);

                if (employee != null && employee.Count > 0)
                {
                    MyTeam = new ObservableRangeCollection<MyTeamModel>(employee);
                    // Safe to cache here because SetUtilInstance reads data[0], and this branch
                    // only runs for a non-empty list.
                    SetUtilInstance(employee);

                    HasData = true;
                    RefreshObj.IsNoRecordsTextVisible = false;

                    //Since the first page load was successful, start pulling the data for the second page
                    PAGE_NUMBER++;
                    // Fetches page 2 ahead right away, so the first scroll to the end appends it
                    // directly.
                    var employeeDM = await GetEmployeesData(PAGE_NUMBER);
                    dm = employeeDM; //So each page is 1 page behind the one before
                }
                else
                {
                    if(_directReportsOnly){
                        NoRecordsText = ResourceHandler.GetPropertyValue("NoDirectReports");
                    } else {
                        NoRecordsText = ResourceHandler.GetPropertyValue("NoEmployees");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                HandleError();
            }
        }

        /// <summary>
        /// A failure on page 1 replaces the list with the retry state. A later failure only raises
        /// a flag, so the rows already shown stay and further loads show a toast instead.
        /// </summary>
        private void HandleError()
        {
            //If LoadData fails, just show error and don't let user proceed
            if (PAGE_NUMBER == 1)
            {
                HasData = false;
                RefreshObj.DataRefresh = true;
                RefreshObj.IsNoRecordsTextVisible = false;
            }
            else
            {
                //If LoadData fails,Second page failed to load properly
                _isDataLoadingError = true;
            }
        }

        /// <summary>
        /// While _isDataLoadingError is set, each request only shows the FailedAdditionalEmpRecords
        /// toast.
        /// </summary>
        public async void PopulateEmployeeListItems()
        {
            //If there was an error, stop the user from loading more data
            if (_isDataLoadingError)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    AlertsHelper.ShowToast(ResourceHandler.GetControlValue("FailedAdditionalEmpRecords"), false, false);
                });
            }
            else
            {
                //If dataerror is in the past reset it so that new requests can be made
                _isDataLoadingError = false;

                // Runs on the main thread because LoadOnDemandData changes MyTeam, which the list
                // is bound to.
                Device.BeginInvokeOnMainThread(() =>
                {
                    LoadOnDemandData();
                });
            }
        }

        public async void LoadOnDemandData()
        {
            try
            {
                //If user is currently offline, do not load any more pages and inform user
                if (!BrideLorMainApp.IsNetworkReachable)
                {
                    // Offline: clears the list and resets to page 1, so the next load starts over.
                    HasData = false;
                    RefreshObj.IsNoRecordsTextVisible = false;
                    RefreshObj.DataRefresh = true;
                    RefreshObj.ErrorText = ResourceHandler.GetPropertyValue("NoConnectionMessage");
                    MyTeam.Clear();
                    PAGE_NUMBER = 1;
                    return;
                }

                if (_getNextPage)
                {
                    if (dm != null && dm.Any())
                    {
                        HasData = true;
                        RefreshObj.IsNoRecordsTextVisible = false;
                        _isDataLoadingError = false;
                        MyTeam.AddRange(dm);

                        for (int i = 0; i < 1000000; i++)
                        {
                        }

                        // A copy of the whole list is cached, separate from the bound collection.
                        SetUtilInstance(new List<MyTeamModel>(MyTeam));
                        dm.Clear();

                        // Refills dm with the next page, which keeps it one page ahead.
                        PAGE_NUMBER++;
                        _isFetchingNextPage = true;
                        try
                        {
                            dm = await GetEmployeesData(PAGE_NUMBER);
                        }
                        finally
                        {
                            _isFetchingNextPage = false;
                        }
                    }
                    else if (!_isFetchingNextPage)
                    {
                        dm.Clear();
                        _getNextPage = false;
                    }
                }
            }
            catch (AppNetworkError anex)
            {
                Logger.ReportException(anex);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                HandleError();
            }
        }

        private async Task<List<MyTeamModel>> GetEmployeesData(int page)
        {
            try
            {
                // For page 1, except on a pull to refresh, the cached list wins over a new fetch, so returning to this screen
                // reuses the list already handed to the next screen. Only SetUtilInstance fills
                // this cache.
                if (page == 1 && !_skipCachedFirstPage)
                {
                    // Since data is cached in the Util class, and we have already proceeded to the next screen.
                    // Hence, check cached data first, instead of fetching, this is to remove the 2nd effect since we need the already fetched list to pass it to the next screen..
                    if (_directReportsOnly && Util.Instance.MyTeam != null)
                    {
                        return Util.Instance.MyTeam;
                    }
                    else if (!_directReportsOnly && Util.Instance.ManageEmployees != null)
                    {
                        return Util.Instance.ManageEmployees;
                    }
                }

                var properties = new Dictionary<string, string> {
                    { "pageNumber" , string.Format("{0}", PAGE_NUMBER)}
                };
                Logger.TrackEvent("Fetching employee records", properties);

                HttpResponseMessage response;
                if(_directReportsOnly){
                    response = await _manageEmployeesService.GetMyTeam(Util.Instance.SelectedClient.ClientId,(long)Util.Instance.SelectedClient.EmployeeUid, page);
                }
                else{
                    response = await _manageEmployeesService.GetEmployees(Util.Instance.SelectedClient.ClientId, page);
                }
                
                
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    //Populate all our employees
                    var json = response.Content.ReadAsStringAsync().Result;
                    var employeeInfo = JsonConvert.DeserializeObject<List<MyTeamModel>>(json);

                    //Filter out selected manager from the list but store them in the utils. Previous implemtation which was replaced was flawed. It used to get employees from the util while fetch
                    if (employeeInfo != null && employeeInfo.Count > 0)
                    {
                        // Removes the signed-in employee from every page. A page holding only that
                        // employee becomes empty, and LoadOnDemandData treats that as the end of
                        // the data.
                        employeeInfo = employeeInfo.Where(i => i.EmployeeUid != Util.Instance.SelectedClient.EmployeeUid).ToList();
                    }

                    return employeeInfo;
                }
                else
                {
                    // A non-OK status returns null and also sets the error state through
                    // HandleError, based on the current PAGE_NUMBER.
                    HandleError();
                    return null;
                }
            }
            catch (AppNetworkError anex)
            {
                // Network errors show the app-wide network message and return null without calling
                // HandleError.
                Logger.ReportException(anex);
                BrideLorMainApp.DisplayNetworkError();
                return null;
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                HandleError();
                return null;
            }
        }

        private void SetUtilInstance(List<MyTeamModel> data)
        {
            if (_directReportsOnly)
            {
                Util.Instance.MyTeam = data;
            }
            else
            {
                Util.Instance.ManageEmployees = data;
            }
            // The tenant is taken from the first employee, so data must not be empty.
            Util.Instance.TenantId = data[0]?.TenantId;
        }
    }
}
