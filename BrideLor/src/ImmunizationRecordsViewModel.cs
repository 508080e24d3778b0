/*
 * Shows one employee's immunization records and lets the page open a record, add one or view a
 * document. Construction stores the employee and starts a background load that fetches the
 * immunization types before the records; the retry command uses the same order, so records passed
 * on later carry the type list. Failures in LoadData and GetImmunizationTypes go to HandleError,
 * which puts the shared RefreshObject flags into the retry state, while network errors only raise
 * the app-wide network message. A messaging-center subscription reloads the list when an edit
 * elsewhere sends its message.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Windows.Input;
using Newtonsoft.Json;
using BrideLor.Models.ManagerDashboard;
using BrideLor.ViewModels;
using Xamarin.Forms;
using BrideLor.Services.Factory;
using BrideLor.Models.Immunization;
using Telerik.XamarinForms.Common.Data;
using System.Threading;
using System.Threading.Tasks;

namespace BrideLor
{
    public class ImmunizationRecordsViewModel : ViewModelBase
    {
        private RefreshObject _refreshObj;
        private ObservableCollection<PersonImmunization> _immunizationRecords;
        private bool _hasImmunizationRecords;
        private bool _hasDataLoaded;
        private List<ImmunizationType> _immunizationTypes; 
        private int _listHeight;
        private bool _isRefreshingList;
        private EmployeeInfo _employeeInfo;

        /// <summary>
        /// The page assigns these handlers, and the commands below raise them with the record or
        /// document to open. When no handler is set, nothing happens.
        /// </summary>
        public EventHandler<PersonImmunization> NavigateToImmunizationDetails { get; internal set; }
        public EventHandler<PersonImmunization> AddImmunizationDetails { get; internal set; }
        public EventHandler<ImmunizationDocument> NavigateToDocument { get; internal set; }

        public RefreshObject RefreshObj
        {
            get => _refreshObj;
            set
            {
                _refreshObj = value;
                OnPropertyChanged(nameof(RefreshObj));
            }
        }

        public ObservableCollection<PersonImmunization> ImmunizationRecords
        {
            get => _immunizationRecords;
            set
            {
                _immunizationRecords = value;
                OnPropertyChanged(nameof(ImmunizationRecords));
            }
        }

        public bool HasImmunizationRecords
        {
            get => _hasImmunizationRecords;
            set
            {
                _hasImmunizationRecords = value;
                OnPropertyChanged(nameof(HasImmunizationRecords));
            }
        }

        public bool HasDataLoaded
        {
            get => _hasDataLoaded;
            set
            {
                _hasDataLoaded = value;
                OnPropertyChanged(nameof(HasDataLoaded));
            }
        }
        public List<ImmunizationType> ImmunizationTypes
        {
            get => _immunizationTypes;
            set
            {
                _immunizationTypes = value;
                OnPropertyChanged(nameof(ImmunizationTypes));
            }
        }

        public int ListHeight
        {
            get => _listHeight;
            set
            {
                _listHeight = value;
                OnPropertyChanged(nameof(ListHeight));
            }
        }

        public bool IsRefreshingList
        {
            get => _isRefreshingList;
            set
            {
                _isRefreshingList = value;
                OnPropertyChanged(nameof(IsRefreshingList));
            }
        }

        public EmployeeInfo EmployeeInfo
        {
            get => _employeeInfo;
            set
            {
                _employeeInfo = value;
                OnPropertyChanged(nameof(EmployeeInfo));
            }
        }

        /// <summary>
        /// Each read builds a new command. Before raising the event, it copies the current employee
        /// and type list onto the tapped record so the details page has both.
        /// </summary>
        public ICommand NavigateToDetailsCommand
        {
            get
            {
                return new Command<PersonImmunization>(arg =>
                {
                    arg.EmployeeInfo = EmployeeInfo;
                    arg.ImmunizationTypes = ImmunizationTypes;
                    NavigateToImmunizationDetails?.Invoke(this, arg);
                });
            }
        }

        /// <summary>
        /// Raises AddImmunizationDetails with an empty record that already carries the employee and
        /// the type list.
        /// </summary>
        public ICommand AddNewRecordCommand
        {
            get
            {
                return new Command(() =>
                {
                    var personImmunization = new PersonImmunization();
                    personImmunization.EmployeeInfo = EmployeeInfo;
                    personImmunization.ImmunizationTypes = ImmunizationTypes;
                    AddImmunizationDetails?.Invoke(this, personImmunization);
                });
            }
        }

        public ICommand NavigateToDocumentCommand
        {
            get
            {
                return new Command<ImmunizationDocument>(arg =>
                {
                    NavigateToDocument?.Invoke(this, arg);
                });
            }
        }

        public ICommand RefreshImmunizationRecordsCommand { get; private set; }
        public ICommand RetryCommand { get; private set; }

        public ImmunizationRecordsViewModel(EmployeeInfo employeeInfo)
        {
            EmployeeInfo = employeeInfo;
            RefreshObj = new RefreshObject();

            // Types are fetched first because the record commands attach ImmunizationTypes to
            // every record they pass on.
            RetryCommand = new Command(async () =>
            {
                await GetImmunizationTypes();
                await LoadData();
            });

            // The first load runs on a background task, so the constructor returns before any data
            // arrives. The flags are set to the loading state first.
            Task.Run(async () =>
            {
                RefreshObj.DataRefresh = false;
                RefreshObj.IsNoRecordsTextVisible = true;
                RefreshObj.IsNoDataFound = false;
                HasDataLoaded = false;

                await GetImmunizationTypes();
                await LoadData();
            });

            // IsRefreshingList stays true for the whole pull-to-refresh reload. Only the records
            // are reloaded here, not the types.
            RefreshImmunizationRecordsCommand = new Command(async () =>
            {
                IsRefreshingList = true;
                await LoadData();
                IsRefreshingList = false;
            });

            // Removing any earlier handler for this subscriber key before subscribing leaves a
            // single reload handler, so when a new instance is built only it reacts to the
            // message.
            MessagingCenter.Unsubscribe<string>("EditImmunization",
                      "RefreshImmunizationRecords");

            MessagingCenter.Subscribe<string>("EditImmunization",
                "RefreshImmunizationRecords", (sender) =>
                {
                    // When the message arrives, the reload runs on a background task after a
                    // one-second pause, with IsRefreshingList set around it.
                    Task.Run(async () =>
                    {
                        IsRefreshingList = true;
                        Thread.Sleep(1000);
                        await LoadData();
                        IsRefreshingList = false;
                    });

                });
        }

        public async Task LoadData()
        {
            try
            {
                // Records are requested for the currently selected client and for this view
                // model's employee.
                HttpResponseMessage response = await ServiceFactory.CreateImmunizationService()
                    .GetImmunizationRecords(Util.Instance.SelectedClient.ClientId, EmployeeInfo.EmployeeUid);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var requestResult = await response.Content.ReadAsStringAsync();
                    var personImmunization = JsonConvert.DeserializeObject<List<PersonImmunization>>(requestResult);
                    // An OK response replaces the whole collection instead of merging into it, and
                    // it clears the no-records and no-data flags.
                    ImmunizationRecords = new ObservableCollection<PersonImmunization>(personImmunization);
                    HasImmunizationRecords = true;
                    HasDataLoaded = true;
                    RefreshObj.IsNoRecordsTextVisible = false;
                    RefreshObj.IsNoDataFound = false;
                }
                else
                {
                    HandleError();
                }
            }
            catch (AppNetworkError ex)
            {
                // A network error only logs and shows the app-wide message; the loading flags keep
                // their earlier values.
                Logger.ReportException(ex);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception ex)
            {
                // Any other failure, such as a JSON parse error, ends in the same retry state as a
                // non-OK status.
                Logger.ReportException(ex);
                HandleError();
            }
        }

        /// <summary>
        /// Puts the view into its error state: no records, not loaded, and DataRefresh set so a
        /// retry option can show. The no-records text is hidden.
        /// </summary>
        public void HandleError()
        {
            HasImmunizationRecords = false;
            HasDataLoaded = false;
            RefreshObj.DataRefresh = true;
            RefreshObj.IsNoRecordsTextVisible = false;
        }

        private async Task GetImmunizationTypes()
        {
            try
            {
                HttpResponseMessage response = await ServiceFactory.CreateImmunizationService()
                    .GetImmunizationTypes();
                    
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var typesResponse = await response.Content.ReadAsStringAsync();
                    ImmunizationTypes = JsonConvert.DeserializeObject<List<ImmunizationType>>(typesResponse);
                }
                else
                {
                    // On a non-OK status, a built-in list of two types (ids 1 and 2) is used so
                    // the record pages still have choices.
                    ImmunizationTypes = new List<ImmunizationType>()
                    {
                        new ImmunizationType(){Description = "COVID-19", Id = 1},
                        new ImmunizationType(){Description = "COVID-19 Test", Id = 2}
                    };
                }
            }
            catch (AppNetworkError ex)
            {
                Logger.ReportException(ex);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception ex)
            {
                // Unlike a non-OK status, an exception leaves ImmunizationTypes as it was and puts
                // the view into the error state. Both callers still run LoadData afterwards.
                Logger.ReportException(ex);
                HandleError();
            }
        }
    }
}
