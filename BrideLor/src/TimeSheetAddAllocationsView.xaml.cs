/*
 * A Xamarin.Forms page where the user picks a department and one labor code per labor category for
 * a time sheet allocation, either adding a new one or editing an existing group. The constructor
 * sets the view model as binding context, sets up the list templates, wires a department tap that
 * opens a LocalSearchView, and subscribes to the "LookupItemSelectedIndex" message that the search
 * sends back. That message handler applies the chosen department or category item to the view
 * model, then calls SetAddAllocationLinkState to decide whether Done is enabled. When the view
 * model raises DoneAddingAllocations, the page unhooks itself and closes.
 */
using Humanizer;
using BrideLor.Models;
using BrideLor.Models.Time;
using BrideLor.ViewModels.TimeSheet;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeSheetAddAllocationsView : ContentPage, ITapLock
    {
        #region ITapLock vars
        public TapLockVars TapLockVars { get; set; }
        #endregion

        TimeSheetAddAllocationsViewModel _vm;
        readonly IActivityIndicator _activityIndicator;

        bool _isAddAllocation;
        double _selectedGroupIdHours;
        double _selectedGroupIdOtherHours;

        public TimeSheetAddAllocationsView(bool isAddAllocation, string selectedGroupId, double selectedGroupIdHours, double selectedGroupIdOtherHours, TimeSheetDailyDetail timeSheetDailyDetail, TimeSheetDailyAllocations timeSheetDailyAllocations)
        {
            // The binding context is set before InitializeComponent, so XAML bindings already have
            // the view model when they are created. The templates below reference controls that
            // exist only after InitializeComponent runs.
            BindingContext = _vm = new TimeSheetAddAllocationsViewModel(isAddAllocation, selectedGroupId, selectedGroupIdHours, timeSheetDailyDetail.PayPeriodStartDate, timeSheetDailyAllocations);
            InitializeComponent();
            // The recent and new allocation lists share one template, built by
            // AllocationItemTemplate with this page passed in.
            slRecentAllocations.ItemTemplate = slNewAllocations.ItemTemplate = new DataTemplate(new AllocationItemTemplate(this).LoadDataTemplate);
            lvLaborCodes.ItemTemplate = CreateLaborCodesTemplate();

            _activityIndicator = DependencyService.Get<IActivityIndicator>();

            _isAddAllocation = isAddAllocation;
            _selectedGroupIdHours = selectedGroupIdHours;
            _selectedGroupIdOtherHours = selectedGroupIdOtherHours;

            _vm.timeSheetDailyDetail = timeSheetDailyDetail;
            // This handler is detached again in GoToTimeSheet.
            _vm.DoneAddingAllocations += GoToTimeSheet;

            LoadUIControls();

            TapGestureRecognizer OtherJobCodeTap = new TapGestureRecognizer();
            OtherJobCodeTap.Tapped += async (s, e) => {
                // Without a valid session the tap does nothing and no search page opens.
                if (!Util.Instance.HasValidSession(false))
                    return;
                _activityIndicator.ShowActivityIndicator();
                var typeName = nameof(DepartmentModel);

                // The department Uid goes into Id as a string and is parsed back with
                // Convert.ToInt64 in the message handler. ItemType tells the handler which kind of
                // item came back. If Departments is null, e2 is null.
                var e2 = _vm.Departments?.Select((DepartmentModel d) => new LookupItem()
                {
                    Id = $"{d.Uid}",
                    Code = d.Code,
                    DisplayName = $"{d.Code} - {d.Description}",
                    Description = d.Description,
                    ItemType = typeName,
                    IsSelected = d.IsSelected
                }).ToList();

                var page = new LocalSearchView("Department", e2);
                await Navigation.PushModalAsync(page);
            };
            slDepartmentListItem.GestureRecognizers.Add(OtherJobCodeTap);

            // Subscribing under the fixed string "LocalSearchSelectedIndex" and unsubscribing
            // first removes any handler left by an earlier instance of this page, so only the
            // newest page reacts.
            MessagingCenter.Unsubscribe<string, LookupItem>("LocalSearchSelectedIndex", "LookupItemSelectedIndex");
            MessagingCenter.Subscribe<string, LookupItem>("LocalSearchSelectedIndex", "LookupItemSelectedIndex", (sender, args) => {
                try
                {
                    if (args.ItemType == $"{nameof(DepartmentModel)}")
                    {
                        // All departments are cleared first. First throws if no Uid matches, and
                        // the catch below then hides the indicator and reports the exception.
                        _vm.Departments?.ToList().ForEach((d) => d.IsSelected = false);
                        _vm.SelectedDepartment = _vm.Departments.First((DepartmentModel d) => d.Uid == Convert.ToInt64(args.Id));
                        _vm.SelectedDepartmentIndex = _vm.Departments.IndexOf(_vm.SelectedDepartment);
                        SetAddAllocationLinkState();
                        _activityIndicator.HideActivityIndicator();
                    }
                    else if (args.ItemType == $"{nameof(CategoryItem)}")
                    {
                        // The category is found by comparing its Id, as a string, with
                        // args.CategoryId. The item is found by LaborCategoryItemId. Only that
                        // category's items are cleared. If no item matches, the category is left
                        // with nothing selected and SelectedCategory keeps its old value.
                        var laborCategory = _vm.LaborCategoryDetails?.ToList().FirstOrDefault((e) => e.Category.Id.ToString() == args.CategoryId);
                        var item = laborCategory.CategoryItems?.ToList().FirstOrDefault((c) => c.LaborCategoryItemId == args.Id);
                        laborCategory.CategoryItems?.ToList().ForEach((e) => e.IsSelected = false);
                        if (item != null)
                        {
                            laborCategory.SelectedCategory = item;
                            item.IsSelected = true;
                        }
                        SetAddAllocationLinkState();
                        _activityIndicator.HideActivityIndicator();
                    }
                }
                catch (Exception e)
                {
                    _activityIndicator.HideActivityIndicator();
                    Logger.ReportException(e);
                }
            });
        }

        void GoToTimeSheet(object sender, EventArgs e)
        {
            // The handler is detached before navigating, so a later DoneAddingAllocations event no
            // longer reaches this page.
            _vm.DoneAddingAllocations -= GoToTimeSheet;
            OnBackButtonPressed();
        }

        void SetAddAllocationLinkState()
        {
            // The count takes selected items in every category, skipping any whose LaborCode is
            // "Select".
            int selectedCategoryItems = 0;
            foreach (var laborCategoryDetail in _vm.LaborCategoryDetails)
            {
                foreach (var item in laborCategoryDetail.CategoryItems)
                {
                    if (item.IsSelected && item.LaborCode != "Select")
                        selectedCategoryItems++;
                }
            }

            // The state is reset to disabled first and switched to enabled only if the checks
            // below pass.
            _vm.LinkColor = AppConstants.ColorGray5;
            _vm.CanAddAllocation = false;
            btnDone.Style = DeviceStyles.GetStyle_DisabledButton(AppConstants.Font14, 50);

            // Either every category or no category must have a selection, and the department Uid
            // must be positive. Example: with 3 categories, 2 selections keeps Done disabled. 3 or
            // 0 selections enable it if the department Uid is above 0.
            if (selectedCategoryItems == _vm.LaborCategoryDetails.Count() || selectedCategoryItems == 0)
            {
                if (_vm.SelectedDepartment.Uid > 0)
                {
                    _vm.LinkColor = AppConstants.ColorBlue2;
                    _vm.CanAddAllocation = true;
                    btnDone.Style = DeviceStyles.GetStyle_CustomButtonBlue(AppConstants.Font14, 50);
                }
            }
        }

        void LoadUIControls()
        {
            DepartmentLabel.Text = ResourceHandler.GetPropertyValue("SelectDepartment");

            btnDone.Style = DeviceStyles.GetStyle_CustomButtonBlue(AppConstants.Font16, 42);
            if (_isAddAllocation)
            {
                btnDone.Text = ResourceHandler.GetPropertyValue("lblDoneAddingAllocations");
                lblEditWarning.Text = string.Empty;
                lblRecentlyUsed.Text = ResourceHandler.GetPropertyValue("lblRecentlyUsed");
            }
            else
            {
                // Edit mode has three cases. With hours 0 and other hours 2.5, the cannot-edit
                // text shows "2.50" and Done is hidden. With hours 4 and other hours 0, only
                // "4.00" is shown. When both are nonzero, both values are shown. "{0:#0.00}"
                // always prints at least one whole digit and two decimals, so 0.5 becomes "0.50".
                if (_selectedGroupIdHours.Equals(0d) && _selectedGroupIdOtherHours > 0d)
                {
                    lblEditWarning.Text = string.Format($"{ResourceHandler.GetPropertyValue("CannotEditAllocationWithManagerHours")}", $"{string.Format("{0:#0.00}", _selectedGroupIdOtherHours)}");
                    btnDone.IsVisible = false;
                }
                else if (_selectedGroupIdOtherHours.Equals(0d))
                {
                    lblEditWarning.Text = string.Format($"{ResourceHandler.GetPropertyValue("EditAllocationWithHoursConfirmation")}", $"{string.Format("{0:#0.00}", _selectedGroupIdHours)}");
                }
                else
                {
                    lblEditWarning.Text = string.Format($"{ResourceHandler.GetPropertyValue("EditAllocationWithManagerHoursConfirmation")}", $"{string.Format("{0:#0.00}", _selectedGroupIdHours)}", $"{string.Format("{0:#0.00}", _selectedGroupIdOtherHours)}");
                }

                // The button reads as the edit label followed by, for example, "(4.00" plus the
                // hours label and ")".
                btnDone.Text = string.Format("{0} ({1}{2})", ResourceHandler.GetPropertyValue("lblEditAllocation"), string.Format("{0:#0.00}", _selectedGroupIdHours), ResourceHandler.GetPropertyValue("lblHrs"));
                lblRecentlyUsed.Text = string.Empty;
            }

            lblAddAllocation.Text = string.Format("+ {0}", ResourceHandler.GetPropertyValue("lblAddAnotherAllocation"));
            lblNewAllocation.Text = ResourceHandler.GetPropertyValue("lblNewAllocation");
            lblCreateAllocation.Text = string.Format("+ {0}", ResourceHandler.GetPropertyValue("lblCreateAllocation"));
            lblAddedNew.Text = ResourceHandler.GetPropertyValue("lblAddedNew");

            // Cancel in the modal header closes the page the same way the back button does.
            ModalHeader.CancelClicked += ClosePage;
        }

        public async void ViewLaborCodesListItemTappedAsync(object sender, ItemTappedEventArgs args)
        {
            // This runs only with a valid session and when the tap lock can be acquired, so rapid
            // taps open a single search page.
            if (!Util.Instance.HasValidSession(false))
                return;
            if (!this.AcquireTapLock())
                return;
            var selected = (LaborCategoryItemsForEmployee)args.Item;
            var typeName = nameof(CategoryItem);

            // Each item carries its CategoryId so the message handler can find the owning
            // category. Null ids become empty strings.
            var e2 = selected.CategoryItems?.Select((CategoryItem d) => new LookupItem()
            {
                Id = d.LaborCategoryItemId ?? "",
                CategoryId = d.LaborCategoryId ?? "",
                DisplayName = d.LaborCodeName,
                Description = d.CategoryName,
                Code = d.LaborCode,
                ItemType = typeName,
                IsSelected = d.IsSelected
            }).ToList();

            var page = new LocalSearchView(selected.Category.Name, e2);
            await Navigation.PushModalAsync(page);
        }

        public void RefreshButton_Clicked(object sender = null, EventArgs args = null)
        {
            // Reloading is left to the view model and does nothing if none is set.
            _vm?.LoadData();
        }

        public void ClosePage(object sender = null, EventArgs args = null)
        {
            OnBackButtonPressed();
        }

        void LaborCodeSelected(object sender, ItemTappedEventArgs e)
        {
            if (e == null)
                return;

            var listView = (ListView)sender;
            // Clearing SelectedItem stops the row staying highlighted, so the same row can be
            // tapped again.
            listView.SelectedItem = null;
        }
    }
}
