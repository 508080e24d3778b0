/*
 * Code-behind for a missed-punch entry page: the constructor binds the supplied
 * MissedPunchViewModel and then wires the day and time pickers, note counter and close events. In
 * detailed mode it also adds activity-type buttons, a department lookup and a labor-code list.
 * Both lookups open a LocalSearchView modal, and the page learns the user's choice through
 * MessagingCenter subscriptions that ClosePage removes again. The activity indicator stays visible
 * until the view model reports both departments and labor category details loaded. Picker values
 * are pushed back into the view model as culture-formatted strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using BrideLor.Helpers;
using BrideLor.Models.Time;
using BrideLor.ViewModels.Time;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MissedPunchView : ContentPage, ITapLock
    {  
        /// <summary>
        /// Backing state required by ITapLock; the list tap handler calls AcquireTapLock and gives
        /// up when it returns false.
        /// </summary>
        public TapLockVars TapLockVars { get; set; }

        /// <summary>
        /// Limit shown by the note counter label; the counter subtracts the editor's text length
        /// from it.
        /// </summary>
        private const int MaxNoteLength = 300;
        private readonly IActivityIndicator _activityIndicator;
        /// <summary>
        /// The view model passed to the constructor; it is never null once construction succeeds.
        /// </summary>
        private MissedPunchViewModel _vm;
        /// <summary>
        /// Only assigned in detailed mode, which is also the only mode that wires the activity-type
        /// buttons that read these styles.
        /// </summary>
        private Style _unselectedActivityTypeStyle;
        private Style _selectedActivityTypeStyle;
        /// <summary>
        /// Starts false so that UpdateTime ignores its first call and only sets the flag.
        /// </summary>
        private bool pageLoaded = false;

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Set on every appearance, not only the first.
            AppConstants.SubView = true;

            // Clears the labor-code row left highlighted by the last tap when the page shows again
            // after the modal search closes; skipped when the list or its selection is null.
            if (_vm.IsDetailedPunch && lvLaborCodes != null && lvLaborCodes.SelectedItem != null)
            {
                lvLaborCodes.ClearValue(ListView.SelectedItemProperty);
            }
        }

        public MissedPunchView(MissedPunchViewModel bindingContext)
        {
            // The activity indicator and Title do not depend on the view model, so they are set
            // before the null check.
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            Title = ResourceHandler.GetPropertyValue("MissedPunch");

            // A null argument throws here, before BindingContext or any controls are set up.
            _vm = bindingContext ?? throw new ArgumentNullException(nameof(bindingContext));
            BindingContext = bindingContext;
            // LoadUIControls must run after InitializeComponent because it uses the named controls
            // that InitializeComponent creates.
            InitializeComponent();

            LoadUIControls();
        }

        private void LoadUIControls()
        {
            // Starts as "300/300"; NoteEditor_OnTextChanged keeps it current afterwards.
            NoteCharactersLeftLabel.Text = $"{MaxNoteLength}/{MaxNoteLength}";
            btnSubmitPunch.Style = DeviceStyles.GetStyle_BlueButton();

            NoteEditor.Placeholder = ResourceHandler.GetControlValue("lblMissedPunchNotePlaceholder");
            MessageLabel.Text = ResourceHandler.GetPropertyValue("lblMissedPunchMessage");
            DayLabel.Text = ResourceHandler.GetPropertyValue("lblMissedPunchDay");
            TimeLabel.Text = ResourceHandler.GetPropertyValue("lblTime");
            btnSubmitPunch.Text = ResourceHandler.GetPropertyValue("lblSubmitMissedPunch");

            // The date is read when the picker loses focus, not on each change of its value.
            DatePicker.Unfocused += DateChanged;
            ctrlMissedPunchTimePicker.PropertyChanged += UpdateTime;
            // A successful submit and the header's cancel button both close the page through the
            // same path.
            _vm.PunchSubmitted += ClosePage;
            ModalHeader.CancelClicked += ClosePage;

            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (sender, e) =>
            {
                // Taps are ignored when Util reports no valid session.
                if (!Util.Instance.HasValidSession())
                    return;

                Device.BeginInvokeOnMainThread(() => {
                    // Unfocusing first means a tap on an already focused picker still goes through
                    // a fresh Focus call.
                    if (DatePicker.IsFocused)
                        DatePicker.Unfocus();

                    DatePicker.Focus();
                });
            };
            slDayListItem.GestureRecognizers.Add(tapGestureRecognizer);

            TapGestureRecognizer tapGestureRecognizer2 = new TapGestureRecognizer();
            tapGestureRecognizer2.Tapped += (sender, e) =>
            {
                if (!Util.Instance.HasValidSession())
                    return;

                Device.BeginInvokeOnMainThread(() =>
                {
                    if (ctrlMissedPunchTimePicker.IsFocused)
                        ctrlMissedPunchTimePicker.Unfocus();

                    ctrlMissedPunchTimePicker.Focus();
                });
            };
            slTimeListItem.GestureRecognizers.Add(tapGestureRecognizer2);

            // Detailed mode adds activity type, department and labor-code selection; otherwise the
            // indicator is simply hidden.
            if (_vm.IsDetailedPunch)
            {
                DepartmentLabel.Text = ResourceHandler.GetPropertyValue("SelectDepartment");
                _unselectedActivityTypeStyle = DeviceStyles.UnselectedActivityTypeStyle();
                _selectedActivityTypeStyle = DeviceStyles.SelectedActivityTypeStyle();
                WorkActivityType.Style = _selectedActivityTypeStyle;
                // Work is the default activity, matching the selected style given to its button
                // just above.
                _vm.SelectedActivityType = "Work";
                WorkActivityType.Text = "Work";
                LunchActivityType.Style = _unselectedActivityTypeStyle;
                LunchActivityType.Text = "Meal";
                BreakActivityType.Style = _unselectedActivityTypeStyle;
                BreakActivityType.Text = "Break";
                TransferActivityType.Style = _unselectedActivityTypeStyle;
                TransferActivityType.Text = "Transfer";

                // Platforms other than iOS and Android keep the grid's default spacing.
                switch (Device.RuntimePlatform) {
                    case Device.iOS:
                        ActivityTypesContainer.ColumnSpacing = 10;
                        ActivityTypesContainer.RowSpacing = 10;
                        break;
                    case Device.Android:
                        ActivityTypesContainer.ColumnSpacing = 5;
                        ActivityTypesContainer.RowSpacing = 5;
                        break;
                }

                WorkActivityType.Clicked += (s, e) => {
                    SwitchActivityTypeSelection("Work");
                };

                LunchActivityType.Clicked += (s, e) => {
                    SwitchActivityTypeSelection("Meal");
                };

                BreakActivityType.Clicked += (s, e) => {
                    SwitchActivityTypeSelection("Break");
                };

                TransferActivityType.Clicked += (s, e) =>
                {
                    SwitchActivityTypeSelection("Transfer");
                };

                // Both events go to the same handler, which hides the indicator only once both
                // flags on the view model are true.
                _vm.LaborCategoryDetailsLoaded += HandleActivityIndicator;
                _vm.DepartmentsLoaded += HandleActivityIndicator;

                var departmentTapGestureRecognizer = new TapGestureRecognizer();
                departmentTapGestureRecognizer.Tapped += async (sender, e) =>
                {
                    if (!Util.Instance.HasValidSession()) {
                        return;
                    }

                    _activityIndicator.ShowActivityIndicator();

                    var itemType = nameof(Models.DepartmentModel);
                    // Departments are copied into LookupItem rows with the numeric Uid turned into
                    // a string and a "Code-Description" display name; if Departments is null the
                    // search view receives null.
                    var itemsToDisplay = _vm.Departments?
                        .Select(
                            d => new LookupItem {
                                Id = $"{d.Uid}",
                                Code = d.Code,
                                DisplayName = d.Code + "-" + d.Description,
                                Description = d.Description,
                                ItemType = itemType,
                                IsSelected = d.IsSelected
                            }
                        ).ToList();

                    await Navigation.PushModalAsync(new LocalSearchView("Department", itemsToDisplay));
                };

                slDepartmentListItem.GestureRecognizers.Add(departmentTapGestureRecognizer);

                // LocalSearchView results come back through these two messages; ClosePage
                // unsubscribes both, but only in detailed mode, where they were subscribed.
                MessagingCenter.Subscribe<string, LookupItem>("LocalSearchSelectedIndex", "LookupItemSelectedIndex", LookupItemSelected);
                MessagingCenter.Subscribe<string, CategoryItem>("LocalSearchSelectedIndex", "LaborCodeSelectedIndex", LaborCategoryItemSelected);
            }
            else
            {
                _activityIndicator.HideActivityIndicator();
            }
        }

        /// <summary>
        /// Sets the view model's activity type and gives exactly one of the four buttons the
        /// selected style. Any value other than Meal, Break or Transfer falls to the default branch
        /// and selects Work.
        /// </summary>
        private void SwitchActivityTypeSelection(string punchActivityType)
        {

            switch (punchActivityType) {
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

        /// <summary>
        /// Public and with an optional argument so it fits the view model's event signatures;
        /// whichever load event fires second hides the indicator.
        /// </summary>
        public void HandleActivityIndicator(object sender, EventArgs args = null)
        {
            if (_vm.IsDepartmentsLoaded && _vm.IsLaborCategoryDetailsLoaded)
            {
                _activityIndicator.HideActivityIndicator();
            }
        }

        public async void ViewLaborCodesListItemTappedAsync(object sender, ItemTappedEventArgs args)
        {
            if (!Util.Instance.HasValidSession()) {
                return;
            }

            // A tap is dropped when the lock cannot be acquired.
            if (!this.AcquireTapLock() )
            {
                return;
            }

            // Each list row is a LaborCategoryItemsForEmployee; its CategoryItems become lookup
            // rows, with null ids replaced by empty strings and the category name used as the
            // search page title.
            var laborCategoryItem = (LaborCategoryItemsForEmployee) args.Item;
            var itemType = nameof(CategoryItem);
            var itemsToDisplay = laborCategoryItem.CategoryItems?
                .Select(
                    d => new LookupItem {
                        Id = d.LaborCategoryItemId ?? "",
                        CategoryId = d.LaborCategoryId ?? "",
                        DisplayName = d.LaborCodeName,
                        Description = d.CategoryName,
                        Code = d.LaborCode,
                        ItemType = itemType,
                        IsSelected = d.IsSelected
                    }
                ).ToList();

            await Navigation.PushModalAsync(new LocalSearchView(laborCategoryItem.Category.Name, itemsToDisplay));
        }

        private void DateChanged(object sender, EventArgs args)
        {
            // Example: picking the fifth of a month stores that date formatted for the current
            // culture, and the day text switches to ColorGray1.
            var d = DatePicker.Date;
            _vm.SelectedDayTextColor = AppConstants.ColorGray1;
            _vm.SelectedDay = DateTimeHelper.Get_DateStringInCurrentCulture(d);
        }

        /// <summary>
        /// The picker's first PropertyChanged call only marks the page as loaded; every later one
        /// converts its Time to a culture time string. Because any property change triggers it, the
        /// time is reformatted on each one.
        /// </summary>
        public void UpdateTime(object sender, EventArgs args)
        {
            if (pageLoaded == true)
            {
                var ts = (TimeSpan)ctrlMissedPunchTimePicker.Time;
                // The TimeSpan is added to today's date only to get a DateTime that the formatting
                // helper accepts; for example 14:30 becomes today at 14:30.
                var d = DateTime.Today + ts;
                _vm.SelectedTimeTextColor = AppConstants.ColorGray1;
                _vm.SelectedTime = DateTimeHelper.Get_TimeStringInCurrentCulture(d);
            }

            pageLoaded = true;
        }

        private void ClosePage(object sender = null, EventArgs args = null)
        {
            // In detailed mode the lookup messages are unsubscribed and the view model is reset
            // before the page closes.
            if (_vm.IsDetailedPunch)
            {
                MessagingCenter.Unsubscribe<string, LookupItem>("LocalSearchSelectedIndex", "LookupItemSelectedIndex");
                MessagingCenter.Unsubscribe<string, CategoryItem>("LocalSearchSelectedIndex", "LaborCodeSelectedIndex");
                _vm.Reset();
            }

            // Closing uses the base page's back-button handling instead of calling Navigation
            // directly.
            base.OnBackButtonPressed();
        }

        void NoteEditor_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Example: 120 characters typed shows "180/300".
            NoteCharactersLeftLabel.Text = $"{MaxNoteLength - NoteEditor.Text.Length}/{MaxNoteLength}";
        }
    }
}
