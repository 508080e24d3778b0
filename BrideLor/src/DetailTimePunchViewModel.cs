/*
 * Drives a detailed clock punch. It fetches the employee's departments and labor categories, lets
 * the view pick a department, an activity, a note and one labor code per category, and then
 * submits the punch. The constructor calls LoadData, which subscribes a
 * LaborCategoriesDetailsLoader to the time-punch service; as an IObservableDataHandler, this class
 * takes results through Initialize and HandleError(Exception). Initialize queues
 * InitializeDepartments and InitializeLaborCategories on the main thread, and these add
 * placeholder entries and record default codes in LaborCodeSelections. SubmitCommand checks those
 * selections, awaits the base class's PerformPunch and stores the result in the shared
 * IPunchCollection, while BuildPunch and BuildLaborAssociations turn the current state into a
 * Punch.
 */
using BrideLor.Helpers;
using BrideLor.Interfaces;
using BrideLor.Models;
using BrideLor.Models.Time;
using BrideLor.Services.Factory;
using BrideLor.Services;
using BrideLor.ViewModels.Time;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace BrideLor
{
    public class DetailTimePunchViewModel : PunchViewModelBase, IObservableDataHandler<LaborCategoriesAndDepartments>
    {
        /// <summary>
        /// Raised from the LaborCategoryDetails setter on every assignment, including an empty
        /// collection or null after an error.
        /// </summary>
        public event EventHandler LaborCategoryDetailsLoaded;
        public event EventHandler DepartmentsLoaded;

        /// <summary>
        /// Each flag is set true on the first assignment of its collection and is never reset here,
        /// so it reports that a load finished, not that it succeeded.
        /// </summary>
        public bool IsLaborCategoryDetailsLoaded { get; set; }
        public bool IsDepartmentsLoaded { get; set; }

        /// <summary>
        /// Retry and no-records state shared with the view. LoadData clears DataRefresh and shows
        /// the no-records text, HandleError sets DataRefresh and hides the text, and Initialize
        /// hides the text on success or sets IsNoDataFound for a null result.
        /// </summary>
        private RefreshObject _refreshObj;

        public RefreshObject RefreshObj
        {
            get
            {
                return _refreshObj;
            }

            private set
            {
                _refreshObj = value;
                OnPropertyChanged(nameof(RefreshObj));
            }
        }

        /// <summary>
        /// Raised after a submit unless Util.Instance.PunchWasRestricted is set, so a restricted
        /// punch leaves the view where it is.
        /// </summary>
        public event EventHandler PunchSubmitted;

        public ObservableCollection<LaborCategoryItemsForEmployee> LaborCategoryDetails
        {
            get
            {
                return _laborCategoryDetails;
            }
            set
            {
                _laborCategoryDetails = value;
                IsLaborCategoryDetailsLoaded = true;
                OnPropertyChanged(nameof(LaborCategoryDetails));
                LaborCategoryDetailsLoaded?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Set true by Initialize once a non-null result has been handed on, and set false at the
        /// start of LoadData and in HandleError.
        /// </summary>
        public bool HasDepartmentsLaborCategoryDetails
        {
            get { return _hasDepartmentsLaborCategoryDetails; }
            set
            {
                _hasDepartmentsLaborCategoryDetails = value;
                OnPropertyChanged(nameof(HasDepartmentsLaborCategoryDetails));
            }
        }

        public bool HasLaborCategoryDetails
        {
            get { return _hasLaborCategoryDetails; }
            set
            {
                _hasLaborCategoryDetails = value;
                OnPropertyChanged(nameof(HasLaborCategoryDetails));
            }
        }

        public ObservableCollection<DepartmentModel> Departments
        {
            get
            {
                return _departments;
            }
            set
            {
                _departments = value;
                IsDepartmentsLoaded = true;
                OnPropertyChanged(nameof(Departments));
                DepartmentsLoaded?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Index 0 is the home-department placeholder that InitializeDepartments inserts, and
        /// BuildPunch sends no DepartmentId for it.
        /// </summary>
        public int SelectedDepartmentIndex
        {
            get { return _selectedDepartmentIndex; }
            set
            {
                _selectedDepartmentIndex = value;
                OnPropertyChanged(nameof(SelectedDepartmentIndex));
            }
        }

        public DepartmentModel SelectedDepartment
        {
            get
            {
                return _selectedDepartment;
            }
            set
            {
                _selectedDepartment = value;

                if (Departments != null && _selectedDepartment != null)
                {
                    // The entry is matched by Code rather than by reference, so a department
                    // object built elsewhere still marks the matching list item.
                    var selectedDept = Departments.Where(e => e.Code == _selectedDepartment.Code).FirstOrDefault();
                    selectedDept.IsSelected = true;
                }
                OnPropertyChanged(nameof(SelectedDepartment));
            }
        }

        public string SelectedActivityType
        {
            get { return _selectedActivityType; }
            set
            {
                _selectedActivityType = value;
                OnPropertyChanged(nameof(SelectedActivityType));
            }
        }

        public string Note
        {
            get { return _note; }
            set
            {
                _note = value;
                OnPropertyChanged(nameof(Note));
            }
        }

        public ICommand SubmitCommand { get; private set; }

        public ICommand RetryCommand { get; private set; }

        /// <summary>
        /// Maps each labor category object to its chosen code. The keys are the same instances held
        /// in LaborCategoryDetails, which is what ShouldSelectLaborCodes looks up.
        /// </summary>
        public Dictionary<LaborCategoryItemsForEmployee, CategoryItem> LaborCodeSelections { get; private set; }

        private string _selectedActivityType = string.Empty;
        public const string Work = "Work";
        /// <summary>
        /// Description of the placeholder department with Uid 0 that always sits first in
        /// Departments.
        /// </summary>
        public const string Employee_Home_Department = "(Your Home Dept.)";

        private readonly IPunchCollection _punchCollection;
        private ObservableCollection<LaborCategoryItemsForEmployee> _laborCategoryDetails;
        private ObservableCollection<DepartmentModel> _departments;
        private int _selectedDepartmentIndex;
        private DepartmentModel _selectedDepartment;
        private bool _hasLaborCategoryDetails;
        private bool _hasDepartmentsLaborCategoryDetails;
        private string _note;

        public DetailTimePunchViewModel(IPunchCollection punchCollection, ITimePunchService punchService, IToast toastInterface, IAlertAdapter alert)
            : base(punchService, toastInterface, alert)
        {
            _punchCollection = punchCollection;
            RefreshObj = new RefreshObject();
            _selectedDepartmentIndex = 0;
            bool inProcessingPunch = false; //Flag to control if there's a punch in process, this avoids double clicking the submit button and doing two punches
            // The steps run in a fixed order: session check, re-entry guard, labor-code
            // validation, then the punch. The guard is released both when validation fails and
            // after the punch completes.
            SubmitCommand = new Command(async () =>
            {                
                //Even if a Punch has been restricted, keep them in Punch Preview page so that they can see all the errors (Note that we only set PunchWasRestricted to
                //true when all the punches (If there's more than one) are restricted).
                if (Util.Instance.HasValidSession())
                {
                    if (inProcessingPunch)
                    {
                        return;
                    }
                    inProcessingPunch = true;

                    if (ShouldSelectLaborCodes())
                    {                        
                        inProcessingPunch = false;
                        return;
                    }
                    // PerformPunch is passed null, and its awaited result goes into the shared
                    // collection before the restriction flag is read.
                    _punchCollection.TryAddPunch(await PerformPunch(null));
                    if (!Util.Instance.PunchWasRestricted)
                    {
                        PunchSubmitted?.Invoke(this, EventArgs.Empty);
                    }
                    inProcessingPunch = false;
                }
            });

            RetryCommand = new Command(LoadData);
            // The dictionary is created before LoadData starts, because InitializeLaborCategories
            // adds the default selections to it.
            LaborCodeSelections = new Dictionary<LaborCategoryItemsForEmployee, CategoryItem>();
            LoadData();
        }

        /// <summary>
        /// Puts the form back to the Work activity, the home-department index and an empty
        /// selection map.
        /// </summary>
        public void Reset()
        {
            SelectedActivityType = Work;
            SelectedDepartmentIndex = 0;
            LaborCodeSelections = new Dictionary<LaborCategoryItemsForEmployee, CategoryItem>();
        }

        /// <summary>
        /// Runs on the main thread because it replaces a bound collection. A null list becomes
        /// empty, so Departments always holds at least the home entry; for example, two fetched
        /// departments give three entries, with index 0 selected.
        /// </summary>
        private void InitializeDepartments(List<DepartmentModel> data)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                DepartmentModel employeeHomeDeptOption = new DepartmentModel()
                {
                    Uid = 0,
                    Description = Employee_Home_Department
                };
                if (data == null)
                    data = new List<DepartmentModel>();

                data.Insert(0, employeeHomeDeptOption);
                Departments = new ObservableCollection<DepartmentModel>(data);

                SelectedDepartmentIndex = 0;
                SelectedDepartment = Departments?[SelectedDepartmentIndex];
            });
        }

        /// <summary>
        /// Prepends a "Select" item to every category, then sets each category's SelectedCategory.
        /// It uses the item whose id equals DefaultLaborCategoryItemId, which is also flagged
        /// IsSelected and recorded in LaborCodeSelections. Otherwise it falls back to the "Select"
        /// item, which is not recorded. For example, a category whose default id matches no item
        /// shows "Select" and gets no dictionary entry. Any exception is logged, puts the view into
        /// its retry state and nulls the collection.
        /// </summary>
        private void InitializeLaborCategories(List<LaborCategoryItemsForEmployee> data)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    if (data != null && data.Count() > 0)
                    {
                        //Add a Select default item
                        data.ToList().ForEach(e =>
                        {                            
                            // The placeholder carries the category's own id, and its LaborCode
                            // "Select" is what the fallback lookups below search for.
                            e.CategoryItems.Insert(0, new CategoryItem() { LaborCategoryId = e.Category.Id, LaborCategoryItemId = new Guid().ToString(), LaborCode = "Select", LaborCodeName = "Select One", IsSelected = false });
                        });

                        foreach (var laborCategoryDetail in data)
                        {
                            if (!string.IsNullOrWhiteSpace(laborCategoryDetail.DefaultLaborCategoryItemId))
                            {
                                var laborCodeSelection = laborCategoryDetail.CategoryItems.Where(c => c.LaborCategoryItemId == laborCategoryDetail.DefaultLaborCategoryItemId).FirstOrDefault();
                                if (laborCodeSelection != null)
                                {
                                    laborCodeSelection.IsSelected = true;
                                    LaborCodeSelections.Add(laborCategoryDetail, laborCodeSelection);
                                    laborCategoryDetail.SelectedCategory = laborCodeSelection;
                                }
                                else
                                {
                                    var laborSelect = laborCategoryDetail.CategoryItems.Where(c => c.LaborCode == "Select").FirstOrDefault();
                                    laborCategoryDetail.SelectedCategory = laborSelect;
                                }

                            }
                            else
                            {
                                var laborSelect = laborCategoryDetail.CategoryItems.Where(c => c.LaborCode == "Select").FirstOrDefault();
                                laborCategoryDetail.SelectedCategory = laborSelect;
                            }
                        }
                        // Assigned only after the selections are settled, so
                        // LaborCategoryDetailsLoaded handlers see the final SelectedCategory
                        // values.
                        LaborCategoryDetails = new System.Collections.ObjectModel.ObservableCollection<LaborCategoryItemsForEmployee>(data);
                        HasLaborCategoryDetails = true;
                    }
                    else
                    {
                        // An empty or null list still assigns an empty collection, so the loaded
                        // event fires and the loaded flag reads true.
                        LaborCategoryDetails = new ObservableCollection<LaborCategoryItemsForEmployee>();
                        HasLaborCategoryDetails = false;
                    }
                }                
                catch (Exception exc)
                {
                    Logger.ReportException(exc);
                    HandleError();
                    LaborCategoryDetails = null;
                    HasLaborCategoryDetails = false;
                }
            });
        }

        /// <summary>
        /// Builds the punch from the view state at call time. A Transfer is sent as Activity Work
        /// with IsTransfer true, while any other activity is sent unchanged with IsTransfer false.
        /// DepartmentId is null at index 0 (the home department) and otherwise comes from
        /// SelectedDepartment.Uid.
        /// </summary>
        protected override Punch BuildPunch()
        {
            // This check comes before the cast to long below, so a missing employee fails with a
            // message instead of an invalid cast.
            if (Util.Instance.SelectedClient.EmployeeUid == null)
            {
                throw new Exception("An employee is required.");
            }

            LaborAssociation[] laborAssociations = BuildLaborAssociations();

            var punch = new Punch
            {
                EmployeeId = (long)Util.Instance.SelectedClient.EmployeeUid,
                ClientId = Util.Instance.SelectedClient.ClientId,
                ActualDateTime = DateTimeHelper.GetCurrentDateTime(),
                Activity = SelectedActivityType == "Transfer" ? Work : SelectedActivityType,
                Status = "Auto",
                IsTransfer = SelectedActivityType == "Transfer", //If the type is a Transfer, then set the IsTransfer boolean
                DepartmentId = (SelectedDepartmentIndex != 0) ? SelectedDepartment.Uid : (long?)null,
                Note = Note,
                LaborAssociations = laborAssociations
            };

            return punch;
        }



        /// <summary>
        /// Resets the panel to its loading state, then starts the fetch, whose result is handled
        /// asynchronously by the subscribed loader. A network error raised while starting the call
        /// hides the activity indicator and shows a connection alert; any other exception goes to
        /// the retry state through HandleError.
        /// </summary>
        private void LoadData()
        {
            HasDepartmentsLaborCategoryDetails = false;
            RefreshObj.DataRefresh = false;
            RefreshObj.IsNoRecordsTextVisible = true;

            try
            {
                ITimePunchService service = ServiceFactory.CreateTimePunchService();

                //Ignore labor cats when retreiving Labor Cat and Departments which are hidden from web
                service.GetLaborCategoriesAndDeptsForEmployee(Util.Instance.SelectedClient.ClientId, (long)Util.Instance.SelectedClient.EmployeeUid, true)
                       .Subscribe(new LaborCategoriesDetailsLoader(this));
            }
            catch(AppNetworkError netEr)
            {
                Logger.ReportException(netEr);
                _activityIndicator?.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
                HandleError();
            }
        }

        /// <summary>
        /// A null result only sets IsNoDataFound and leaves the no-records text showing. Otherwise
        /// departments are mapped to DepartmentModel, with Code formatted as a string, and both
        /// initializers are queued. Because the initializers post their own main-thread work, the
        /// two flags below are set before Departments and LaborCategoryDetails are actually
        /// assigned.
        /// </summary>
        public void Initialize(LaborCategoriesAndDepartments data)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _activityIndicator.HideActivityIndicator();

                try
                {
                    if (data == null)
                    {
                        RefreshObj.IsNoDataFound = true;
                        return;
                    }

                    // A null Departments list yields null here, which InitializeDepartments turns
                    // into just the home-department entry.
                    var labCatDepsDetails = data.Departments?.Select(d => new DepartmentModel()
                    {
                        Uid = d.Uid,
                        Code = string.Format("{0}", d.Code),
                        ClientId = d.ClientId,
                        Description = d.Description,
                    }).ToList();

                    InitializeDepartments(labCatDepsDetails);
                    InitializeLaborCategories(data.LaborCategories);

                    RefreshObj.IsNoRecordsTextVisible = false;
                    HasDepartmentsLaborCategoryDetails = true;
                }
                catch (Exception exc)
                {
                    Logger.ReportException(exc);
                    HandleError();
                    LaborCategoryDetails = null;
                    HasLaborCategoryDetails = false;
                }
            });
        }

        /// <summary>
        /// Observable error callback; it ignores the exception and only applies the shared error
        /// state.
        /// </summary>
        public void HandleError(Exception exc)
        {
            HandleError();
        }

        /// <summary>
        /// Switches the view to its retry state. The indicator is hidden on the main thread, while
        /// the flags are set on the calling thread.
        /// </summary>
        private void HandleError()
        {
            HasDepartmentsLaborCategoryDetails = false;

            Device.BeginInvokeOnMainThread(() =>
            {
                _activityIndicator?.HideActivityIndicator();
            });
            RefreshObj.IsNoRecordsTextVisible = false;
            RefreshObj.DataRefresh = true;
        }

        /// <summary>
        /// Returns true, after an alert naming the category, at the first category that lacks an
        /// entry or has a null selection in LaborCodeSelections; for example, with categories A and
        /// B and only A selected, it alerts for B. It returns false without checking when there are
        /// no categories or no selections at all.
        /// </summary>
        private bool ShouldSelectLaborCodes()
        {
            if (_laborCategoryDetails == null || _laborCategoryDetails.Count < 1 || LaborCodeSelections == null || LaborCodeSelections.Count == 0)
            {
                return false;
            }

            foreach (var laborCategory in _laborCategoryDetails)
            {

                if (!LaborCodeSelections.TryGetValue(laborCategory, out var laborCodeSelection) || laborCodeSelection == null)
                {
                    var title = ResourceHandler.GetPropertyValue("Error");
                    var message = ResourceHandler.GetPropertyValue("NoLaborCodeForLaborCategory") + ": " + laborCategory.Category.Name;

                    AlertsHelper.DisplayAlert(title, message, ResourceHandler.GetPropertyValue("AlertOk"));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds one LaborAssociation per recorded selection from the chosen item's category and
        /// item ids. With no selections it returns null rather than an empty array.
        /// </summary>
        private LaborAssociation[] BuildLaborAssociations()
        {
            var laborAssocations = new List<LaborAssociation>();

            foreach (var selection in LaborCodeSelections)
            {
                var laborCodeSelection = selection.Value;

                laborAssocations.Add(new LaborAssociation
                {
                    LaborCategoryId = laborCodeSelection.LaborCategoryId,
                    LaborCategoryItemId = laborCodeSelection.LaborCategoryItemId
                });
            }

            return (laborAssocations.Count == 0) ? null : laborAssocations.ToArray();
        }
    }
}
