/*
 * Code-behind for a modal page where the user creates a punch by picking a department, labor
 * category items, an activity type and a note, with state kept in the DetailTimePunchViewModel
 * passed to the constructor. Tapping the department row or a labor category row turns that data
 * into LookupItem lists and opens LocalSearchView. The user's choice comes back through a
 * MessagingCenter subscription set up in the constructor, which writes it into the view model.
 * ClosePage runs on submit or cancel, removes that subscription, resets the view model and may
 * then open PunchSurveyView. The activity indicator is hidden once both data sets have loaded, or
 * after a lookup choice is handled.
 */
using BrideLor.Helpers;
using FormsToolkit;
using BrideLor.Models;
using BrideLor.Models.Time;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailPunchView : ContentPage, ITapLock
    {
        /// <summary>
        /// Used only for the characters-left counter, which starts at "300/300"; the value is not
        /// applied to the editor here.
        /// </summary>
        private const int MaxNoteLength = 300;

        public TapLockVars TapLockVars { get; set; }

        /// <summary>
        /// The view model given to the constructor, used for all selection state; the constructor
        /// throws if it is null.
        /// </summary>
        private readonly DetailTimePunchViewModel _vm;
        private readonly Style _unselectedActivityTypeStyle;
        private readonly Style _selectedActivityTypeStyle;

        private readonly IActivityIndicator _activityIndicator;
        protected readonly IToast _toastInterface;

        public DetailPunchView(DetailTimePunchViewModel bindingContext)
        {
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            _toastInterface = DependencyService.Get<IToast>();
            Title = ResourceHandler.GetPropertyValue("CreatePunch");
            _vm = bindingContext ?? throw new ArgumentNullException(nameof(bindingContext));
            BindingContext = bindingContext;
            InitializeComponent();

            // The two styles mark which of the four activity buttons is active, and are swapped by
            // SwitchActivityTypeSelection.
            _unselectedActivityTypeStyle = DeviceStyles.UnselectedActivityTypeStyle();
            _selectedActivityTypeStyle = DeviceStyles.SelectedActivityTypeStyle();

            // Custom Modal Close Button
            LoadUIControls();
            // A submitted punch closes the page the same way the modal header's cancel button
            // does.
            _vm.PunchSubmitted += ClosePage;
            // Both load events go to the same handler, which hides the indicator only after the
            // second of the two has finished.
            _vm.LaborCategoryDetailsLoaded += HandleActivityIndicator;
            _vm.DepartmentsLoaded += HandleActivityIndicator;

            #region Department Page

            var departmentTapped = new TapGestureRecognizer();
            departmentTapped.Tapped += async (sender, args) =>
            {
                if (!Util.Instance.HasValidSession(false))
                    return;

                _activityIndicator.ShowActivityIndicator();

                // "DepartmentModel" is the tag the MessagingCenter handler checks to route the
                // returned item to the department branch.
                string itemType = nameof(DepartmentModel);
                // The department Uid is turned into a string Id here and turned back with
                // Convert.ToInt64 when the choice returns. When Departments is null, a null list
                // is passed to the search view.
                var lookupItems = _vm.Departments?.Select(d => new LookupItem()
                {
                    Id = $"{d.Uid}",
                    Code = d.Code,
                    DisplayName = $"{d.Code} - {d.Description}",
                    Description = d.Description,
                    ItemType = itemType,
                    IsSelected = d.IsSelected
                }).ToList();

                await Navigation.PushModalAsync(new LocalSearchView("Department", lookupItems));
            };

            slDepartmentListItem.GestureRecognizers.Add(departmentTapped);

            #endregion Department Page

            #region Department or CategoryItem selection

            // LocalSearchView's result arrives here, with the sender type string and source
            // "LocalSearchSelectedIndex". The subscription stays active until ClosePage
            // unsubscribes it.
            MessagingCenter.Subscribe<string, LookupItem>("LocalSearchSelectedIndex", "LookupItemSelectedIndex", (sender, args) =>
            {
                try
                {
                    if (args.ItemType == nameof(DepartmentModel))
                    {
                        // All department flags are cleared before the new choice is stored as
                        // SelectedDepartment and its list index.
                        _vm.Departments?.ToList().ForEach(e => e.IsSelected = false);
                        _vm.SelectedDepartment = _vm.Departments.First(d => d.Uid == Convert.ToInt64(args.Id));
                        _vm.SelectedDepartmentIndex = _vm.Departments.IndexOf(_vm.SelectedDepartment);
                        _activityIndicator.HideActivityIndicator();
                    }
                    else if (args.ItemType == nameof(CategoryItem))
                    {
                        // The category is found by matching its Id, as a string, to the CategoryId
                        // put on the LookupItem in ViewLaborCodesListItemTappedAsync.
                        LaborCategoryItemsForEmployee laborCatItemsForEmployee = _vm.LaborCategoryDetails?.ToList().FirstOrDefault(e => e.Category.Id.ToString() == args.CategoryId);
                        CategoryItem selectedCategory = laborCatItemsForEmployee.CategoryItems.FirstOrDefault(c => c.LaborCategoryItemId == args.Id);

                        // Every item in the category is cleared, so at most one item keeps
                        // IsSelected, and only when a match was found.
                        laborCatItemsForEmployee.CategoryItems?.ForEach(e => e.IsSelected = false);
                        if (selectedCategory != null)
                        {
                            laborCatItemsForEmployee.SelectedCategory = selectedCategory;
                            selectedCategory.IsSelected = true;
                        }

                        int laborCatItemSelectedIndex = laborCatItemsForEmployee.CategoryItems.IndexOf(selectedCategory);
                        // LaborCodeSelections maps each labor category to its chosen item. A
                        // category that has no entry yet gets a null placeholder first, so the
                        // indexer below can read it.
                        Dictionary<LaborCategoryItemsForEmployee, CategoryItem> codeSelections = _vm.LaborCodeSelections;
                        if (codeSelections != null)
                        {
                            CategoryItem value;
                            if (!codeSelections.TryGetValue(laborCatItemsForEmployee, out value))
                            {
                                codeSelections.Add(laborCatItemsForEmployee, null);
                            }

                            // For example, index 2 of 5 items stores item 2. An index of 0, or -1
                            // when nothing matched, stores nothing: an existing non-null entry is
                            // removed, while a fresh null placeholder stays.
                            if (laborCatItemSelectedIndex > 0 && laborCatItemSelectedIndex < laborCatItemsForEmployee.CategoryItems.Count)
                            {
                                value = laborCatItemsForEmployee.CategoryItems[laborCatItemSelectedIndex];
                                codeSelections[laborCatItemsForEmployee] = value;
                            }
                            else if (codeSelections[laborCatItemsForEmployee] != null)
                            {
                                codeSelections.Remove(laborCatItemsForEmployee);
                            }
                        }

                        _activityIndicator.HideActivityIndicator();
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from either branch is logged, and the indicator is still
                    // hidden so the page does not stay blocked.
                    _activityIndicator.HideActivityIndicator();
                    Logger.ReportException(ex);
                }
            });

            #endregion Department or CategoryItem selection
        }

        /// <summary>
        /// Handles both load events and can be called directly; both IsDepartmentsLoaded and
        /// IsLaborCategoryDetailsLoaded must be true before the indicator hides.
        /// </summary>
        public void HandleActivityIndicator(object sender, EventArgs args = null)
        {
            if (_vm.IsDepartmentsLoaded && _vm.IsLaborCategoryDetailsLoaded)
                _activityIndicator.HideActivityIndicator();
        }

        #region Page Events

        protected override void OnAppearing()
        {
            base.OnAppearing();
            AppConstants.SubView = true;
            
            // Clears the row highlight left by the tap that opened the search view once this page
            // shows again.
            if (lvLaborCodes != null && lvLaborCodes.SelectedItem != null)
                lvLaborCodes.ClearValue(ListView.SelectedItemProperty);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        #endregion Page Events

        /// <summary>
        /// Runs on submit, on cancel and from the view model's event. The subscription is removed
        /// before the reset so that no late lookup result writes into the cleared view model.
        /// </summary>
        public async void ClosePage(object sender = null, EventArgs args = null)
        {
            MessagingCenter.Unsubscribe<string, LookupItem>("LocalSearchSelectedIndex", "LookupItemSelectedIndex");
            _vm.Reset();
            OnBackButtonPressed();

            //show survey
            if (Util.Instance.LastPunchResponse == null) return;
            // The survey opens only when the last punch response has an attestation that has
            // HasShown set and whose survey has at least one response. The toast is shown after
            // the modal push completes.
            if (Util.Instance.LastPunchResponse.AttestationResponse != null &&
                Util.Instance.LastPunchResponse.AttestationResponse.HasShown &&
                Util.Instance.LastPunchResponse.AttestationResponse.AttestationSurvey != null &&
                Util.Instance.LastPunchResponse.AttestationResponse.AttestationSurvey.Responses.Any())
            {
                await Navigation.PushModalAsync(new PunchSurveyView(),false);
                _toastInterface.ShowToast(ResourceHandler.GetPropertyValue("PunchCaptured"), true, true);
            }
        }

        #region LaborCode Page

        public async void ViewLaborCodesListItemTappedAsync(object sender, ItemTappedEventArgs args)
        {
            if (!Util.Instance.HasValidSession(false))
                return;

            // Stops here when AcquireTapLock returns false.
            if (!this.AcquireTapLock())
                return;

            // The tapped row is a LaborCategoryItemsForEmployee, and its items become the lookup
            // list; null ids become empty strings.
            LaborCategoryItemsForEmployee itemModel = (LaborCategoryItemsForEmployee) args.Item;
            // "CategoryItem" routes the returned choice to the category branch of the
            // MessagingCenter handler. CategoryId tells that branch which category to update.
            string itemType = nameof(CategoryItem);
            var lookupItems = itemModel.CategoryItems?.Select(d => new LookupItem()
            {
                Id = d.LaborCategoryItemId ?? "",
                CategoryId = d.LaborCategoryId ?? "",
                DisplayName = d.LaborCodeName,
                Description = d.CategoryName,
                Code = d.LaborCode,
                ItemType = itemType,
                IsSelected = d.IsSelected
            }).ToList();

            await Navigation.PushModalAsync(new LocalSearchView(itemModel.Category.Name, lookupItems));
        }

        #endregion LaborCode Page

        #region Punch Activity Type

        /// <summary>
        /// Called once from the constructor after InitializeComponent, so that the named XAML
        /// controls exist. It also sets Work as the initial activity type in both the view model
        /// and the button styles.
        /// </summary>
        void LoadUIControls()
        {
            NoteCharactersLeftLabel.Text = $"{MaxNoteLength}/{MaxNoteLength}";
            ModalHeader.CancelClicked += ClosePage;
            DepartmentLabel.Text = ResourceHandler.GetPropertyValue("SelectDepartment");
            NoteLabel.Text = ResourceHandler.GetPropertyValue("Note");
            NoteEditor.Placeholder = ResourceHandler.GetPropertyValue("lblMissedPunchNotePlaceholder");


            // Setup activity type buttons and styles
            WorkActivityType.Style = _selectedActivityTypeStyle;
            _vm.SelectedActivityType = "Work";
            WorkActivityType.Text = "Work";

            LunchActivityType.Style = _unselectedActivityTypeStyle;
            LunchActivityType.Text = "Meal";

            BreakActivityType.Style = _unselectedActivityTypeStyle;
            BreakActivityType.Text = "Break";

            TransferActivityType.Style = _unselectedActivityTypeStyle;
            TransferActivityType.Text = "Transfer";

            // This overwrites the placeholder assigned a few lines above with a value from
            // GetControlValue.
            NoteEditor.Placeholder = ResourceHandler.GetControlValue("lblNotePlaceholder");

            // Only iOS and Android get explicit spacing, so other platforms keep the spacing set
            // in the XAML.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    ActivityTypesContainer.ColumnSpacing = 5;
                    ActivityTypesContainer.RowSpacing = 5;
                    break;
                case Device.Android:
                    ActivityTypesContainer.ColumnSpacing = 10;
                    ActivityTypesContainer.RowSpacing = 10;
                    break;
            }

            WorkActivityType.Clicked += (s, e) => SwitchActivityTypeSelection("Work");
            LunchActivityType.Clicked += (s, e) => SwitchActivityTypeSelection("Meal");
            BreakActivityType.Clicked += (s, e) => SwitchActivityTypeSelection("Break");
            TransferActivityType.Clicked += (s, e) => SwitchActivityTypeSelection("Transfer");
        }

        /// <summary>
        /// Sets the view model's activity type and gives exactly one button the selected style. Any
        /// value other than Meal, Break or Transfer falls back to Work.
        /// </summary>
        void SwitchActivityTypeSelection(string punchActivityType)
        {
            switch (punchActivityType)
            {
                case "Meal":
                    _vm.SelectedActivityType = "Meal";
                    LunchActivityType.Style = _selectedActivityTypeStyle;
                    WorkActivityType.Style = _unselectedActivityTypeStyle;
                    BreakActivityType.Style = _unselectedActivityTypeStyle;
                    TransferActivityType.Style = _unselectedActivityTypeStyle;
                    break;
                case "Break":
                    _vm.SelectedActivityType = "Break";
                    BreakActivityType.Style = _selectedActivityTypeStyle;
                    LunchActivityType.Style = _unselectedActivityTypeStyle;
                    WorkActivityType.Style = _unselectedActivityTypeStyle;
                    TransferActivityType.Style = _unselectedActivityTypeStyle;
                    break;
                case "Transfer":
                    _vm.SelectedActivityType = "Transfer";
                    TransferActivityType.Style = _selectedActivityTypeStyle;
                    LunchActivityType.Style = _unselectedActivityTypeStyle;
                    WorkActivityType.Style = _unselectedActivityTypeStyle;
                    BreakActivityType.Style = _unselectedActivityTypeStyle;
                    break;
                default:
                    _vm.SelectedActivityType = "Work";
                    WorkActivityType.Style = _selectedActivityTypeStyle;
                    LunchActivityType.Style = _unselectedActivityTypeStyle;
                    BreakActivityType.Style = _unselectedActivityTypeStyle;
                    TransferActivityType.Style = _unselectedActivityTypeStyle;
                    break;
            }
        }

        #endregion Punch Activity Type

        #region Punch Edit

        void NoteEditor_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Shows the remaining characters, so a 42-character note displays "258/300". The value
            // goes negative past 300 because nothing here trims the text.
            NoteCharactersLeftLabel.Text = $"{MaxNoteLength - NoteEditor.Text.Length}/{MaxNoteLength}";
        }

        #endregion Punch Edit
    }
}
