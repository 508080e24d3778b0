/*
 * Drives a modal page where a punch or an hours entry is added or edited, bound to a
 * ManagerPunchViewModel that holds the selected values as display strings. The constructor sets
 * the binding context, builds the XAML controls and then runs LoadUIControls, which seeds the
 * pickers, wires control and view-model events, and subscribes to the lookup-selection message.
 * Taps on department, earning-code or labor-category fields open a LocalSearchView with LookupItem
 * lists, and the chosen item comes back through MessagingCenter, where its ItemType decides which
 * view-model collection is updated. Every close path runs through OnBackButtonPressed so the
 * message subscription is removed.
 */
using Telerik.XamarinForms.Input;
using BrideLor.Helpers;
using BrideLor.Models;
using BrideLor.Models.Time;
using BrideLor.ViewModels.Time;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class ManagerPunchView : ContentPage, ITapLock
    {
        /// <summary>
        /// Feeds only the remaining-characters counter; for example, 45 typed characters show
        /// "255/300".
        /// </summary>
        private const int MaxNoteLength = 300;
        public TapLockVars TapLockVars { get; set; }
        private readonly IActivityIndicator _activityIndicator;
        private ManagerPunchViewModel _vm;
        /// <summary>
        /// Stays false until UpdateTime has run once, so the first time-picker PropertyChanged
        /// after wiring is ignored.
        /// </summary>
        bool pageLoaded;

        public ManagerPunchView(ManagerPunchViewModel vm)
        {
            _vm = vm;
            BindingContext = _vm;
            _activityIndicator = DependencyService.Get<IActivityIndicator>();

            // LoadUIControls must follow InitializeComponent because it reads and writes the named
            // XAML controls, which do not exist before it.
            InitializeComponent();
            LoadUIControls();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            AppConstants.SubView = true;

            // Clears the highlighted labor-category row so the row tapped before a search opened
            // is not still shown as selected on return.
            if (lvLaborCodes != null && lvLaborCodes.SelectedItem != null)
                lvLaborCodes.ClearValue(ListView.SelectedItemProperty);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        private void LoadUIControls()
        {
            if (_vm.SelectedDay != null)
            {
                // The stored day string is parsed with the app language culture and written back
                // in the current culture; Convert.ToDateTime throws if the string does not parse.
                this.datePicker.Date = Convert.ToDateTime(_vm.SelectedDay, new CultureInfo(BrideLorMainApp.Language));
                _vm.SelectedDayTextColor = AppConstants.ColorGray1;
                _vm.SelectedDay = DateTimeHelper.Get_DateStringInCurrentCulture(datePicker.Date);
            }
            // If the time string does not parse, the picker keeps its default and SelectedTime is
            // left as it was.
            if (_vm.SelectedTime != null && DateTime.TryParse(_vm.SelectedTime, out DateTime time))
            {
                this.punchTimePicker.Time = time.TimeOfDay;
                _vm.SelectedTimeTextColor = AppConstants.ColorGray2;

                _vm.SelectedTime = DateTimeHelper.Get_TimeStringInCurrentCulture(time);
            }

            // The order matters: index 0 is the punch option and index 1 the hours option,
            // matching the SelectedIndex choices below.
            var punchOptions = new string[] { ResourceHandler.GetPropertyValue("lblPunch"), ResourceHandler.GetPropertyValue("lblHours") };
            punchOptionsPicker.ItemsSource = punchOptions;
            var title = "lblAddPunchHours";
            // Set before PunchOptionsChanged is attached, so this initial choice does not write
            // back to the view model.
            punchOptionsPicker.SelectedIndex = 0;
            if (_vm.IsEdit)
            {
                title = _vm.IsPunch ? "lblEditPunch" : "lblEditHours";
                punchOptionsPicker.SelectedIndex = _vm.IsPunch ? 0 : 1;
            }
            Title = ResourceHandler.GetPropertyValue(title);

            // Cancel and a successful submit share ClosePage, and the three load events share
            // HandleActivityIndicator.
            this.ModalHeader.CancelClicked += ClosePage;
            this.punchOptionsPicker.PropertyChanged += PunchOptionsChanged;
            // The date is read when the picker loses focus rather than on every change.
            this.datePicker.Unfocused += DateChanged;
            // PropertyChanged fires for any property of the picker; UpdateTime reads Time
            // whichever property changed.
            this.punchTimePicker.PropertyChanged += UpdateTime;
            _vm.PunchSubmitted += ClosePage;
            _vm.LaborCategoryDetailsLoaded += HandleActivityIndicator;
            _vm.DepartmentsLoaded += HandleActivityIndicator;
            _vm.DepartmentLookup += DepartmentLookup;
            _vm.EarningCodesLoaded += HandleActivityIndicator;
            _vm.EarningCodeLookup += EarningCodeLookup;
            NoteCharactersLeftLabel.Text = string.Format("{0}/{1}", MaxNoteLength, MaxNoteLength);

            this.SubscribeMessages();
        }

        /// <summary>
        /// Builds lookup items from the view model's departments and opens the search modal; the
        /// Uid is turned into a string Id here and parsed back with Convert.ToInt64 when the
        /// selection message arrives.
        /// </summary>
        private async void DepartmentLookup(object sender, EventArgs e)
        {
            if (!Util.Instance.HasValidSession())
                return;

            if (!this.AcquireTapLock())
                return;

            _activityIndicator.ShowActivityIndicator();
            var itemType = typeof(DepartmentModel).Name;
            // Display text joins code and description, so code "100" with description "Sales"
            // shows "100 - Sales"; a null Departments list gives a null list to the search view.
            var ll = _vm.Departments?.Select(d => new LookupItem
            {
                Id = $"{d.Uid}",
                Code = d.Code,
                DisplayName = d.Code + " - " + d.Description,
                Description = d.Description,
                ItemType = itemType,
                IsSelected = d.IsSelected
            }).ToList();
            await Navigation.PushModalAsync(new LocalSearchView("Department", ll));

        }

        /// <summary>
        /// Same flow as DepartmentLookup, but the earning-code Uid is already a string and the
        /// display text is the code alone.
        /// </summary>
        private async void EarningCodeLookup(object sender, EventArgs e)
        {
            if (!Util.Instance.HasValidSession())
                return;

            if (!this.AcquireTapLock())
                return;

            _activityIndicator.ShowActivityIndicator();
            var itemType = typeof(ClientEarningCode).Name;
            var ll = _vm.EarningCodes?.Select(d => new LookupItem
            {
                Id = d.ClientEarningCodeUid,
                Code = d.EarningCode,
                DisplayName = d.EarningCode,
                Description = d.ClientEarningDescription,
                ItemType = itemType,
                IsSelected = d.IsSelected
            }).ToList();
            await Navigation.PushModalAsync(new LocalSearchView("EarningCode", ll));
        }

        /// <summary>
        /// Hides the indicator only once all three loads report done, so whichever load event fires
        /// last hides it, in any order.
        /// </summary>
        public void HandleActivityIndicator(object sender, EventArgs args = null)
        {
            if (_vm.IsDepartmentsLoaded && _vm.IsLaborCategoryDetailsLoaded && _vm.IsEarningCodesLoaded)
                _activityIndicator.HideActivityIndicator();
        }

        /// <summary>
        /// Opens the search for one labor category; the category name becomes the search title and
        /// CategoryId travels with each item so the message handler can find the category again.
        /// </summary>
        public void ViewLaborCodesListItemTapped(object sender, ItemTappedEventArgs args)
        {
            if (!Util.Instance.HasValidSession())
                return;

            if (!this.AcquireTapLock())
                return;

            var tmp = (LaborCategoryItemsForEmployee) args.Item;

            var itemType = typeof(CategoryItem).Name;
            // Null Ids become empty strings so the later equality matches in the message handler
            // compare strings, not null.
            var ll = tmp.CategoryItems?.Select(d => new LookupItem
                {
                    Id = d.LaborCategoryItemId ?? "",
                    CategoryId = d.LaborCategoryId ?? "",
                    DisplayName = d.LaborCodeName,
                    Description = d.CategoryName,
                    Code = d.LaborCode,
                    ItemType = itemType,
                    IsSelected = d.IsSelected
                }
            ).ToList();

            Navigation.PushModalAsync(new LocalSearchView(tmp.Category.Name, ll));
        }

        private void PunchOptionsChanged(object sender, EventArgs args)
        {
            var punchOption = punchOptionsPicker.SelectedItem.ToString();
            _vm.SelectedPunchOptionTextColor = AppConstants.ColorGray1;
            _vm.SelectedPunchOption = punchOption;
            // Punch mode is derived by comparing the chosen text with the localized punch label.
            _vm.IsPunch = punchOption == ResourceHandler.GetPropertyValue("lblPunch");
        }

        private void DateChanged(object sender, EventArgs args)
        {
            var selectedDate = datePicker.Date;
            _vm.SelectedDayTextColor = AppConstants.ColorGray1;
            // Both period bounds are inclusive; a date outside them, such as one day after
            // EndDate, is replaced by the entry's work date in the view model and an alert is
            // shown.
            if (selectedDate < _vm.PunchOrHoursInfo.PayPeriodReviewData.StartDate || selectedDate > _vm.PunchOrHoursInfo.PayPeriodReviewData.EndDate)
            {
                selectedDate = _vm.PunchOrHoursInfo.WorkDate;
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "msgDateOutOfPeriodBounds", "AlertOk");
            }
            _vm.SelectedDay = DateTimeHelper.Get_DateStringInCurrentCulture(selectedDate);
        }

        public void UpdateTime(object sender, EventArgs args)
        {
            if (pageLoaded)
            {
                var time = punchTimePicker.Time;
                // Today's date only carries the picked time of day into a DateTime for formatting;
                // the date part is not used.
                var selectedTime = DateTime.Today + time;
                _vm.SelectedTimeTextColor = AppConstants.ColorGray2;
                _vm.SelectedTime = DateTimeHelper.Get_TimeStringInCurrentCulture(selectedTime);
            }

            pageLoaded = true;
        }

        /// <summary>
        /// Goes through OnBackButtonPressed instead of popping directly, so unsubscribing happens
        /// on cancel and on submit as well.
        /// </summary>
        private async void ClosePage(object sender = null, EventArgs args = null)
        {
            _activityIndicator.HideActivityIndicator();
            OnBackButtonPressed();
        }

        protected override bool OnBackButtonPressed()
        {
            // The subscription is keyed by a string rather than this page, so it must be removed
            // before closing, by the back button too, or it stays registered.
            UnsubscribeMessages();
            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// Unfocusing first makes the following Focus call open the picker again even if it already
        /// had focus; the work is queued on the main thread.
        /// </summary>
        private void ChangePunchOptionsPickerFocus(object sender, EventArgs e)
        {
            if (!Util.Instance.HasValidSession())
                return;

            Device.BeginInvokeOnMainThread(() =>
            {
                if (punchOptionsPicker.IsFocused)
                    punchOptionsPicker.Unfocus();

                punchOptionsPicker.Focus();
            });

        }

        private void ChangeDatePickerFocus(object sender, EventArgs e)
        {
            if (!Util.Instance.HasValidSession())
                return;

            Device.BeginInvokeOnMainThread(() =>
            {
                if (datePicker.IsFocused)
                    datePicker.Unfocus();

                datePicker.Focus();
            });
        }

        private void ChangeTimePickerFocus(object sender, EventArgs e)
        {
            if (!Util.Instance.HasValidSession())
                return;

            Device.BeginInvokeOnMainThread(() =>
            {
                if (punchTimePicker.IsFocused)
                    punchTimePicker.Unfocus();

                punchTimePicker.Focus();
            });
        }

        private void NoteEditor_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Counts down from MaxNoteLength as the note grows.
            NoteCharactersLeftLabel.Text = string.Format("{0}/{1}", MaxNoteLength - NoteEditor.Text.Length, MaxNoteLength);
        }

        public void OnHoursChanged(object sender, EventArgs e)
        {
            NumericValueValidator.FormatValue(sender as Entry, 2, 2);
        }

        /// <summary>
        /// Each focus resets the entry to "0.00", replacing any value typed earlier.
        /// </summary>
        public void OnHoursFocused(object sender, EventArgs e)
        {
            (sender as Entry).Text = "0.00";
        }

        #region Messages

        private void SubscribeMessages()
        {
            // The handler is keyed by the string sender "LocalSearchSelectedIndex" and dispatches
            // on ItemType, which the lookup builders above set to the model type name.
            MessagingCenter.Subscribe<string, LookupItem>("LocalSearchSelectedIndex", "LookupItemSelectedIndex", (sender, args) =>
            {
                try
                {
                    if (args.ItemType == typeof(ClientEarningCode).Name)
                    {
                        _vm.EarningCodes?.ToList().ForEach(e => e.IsSelected = false);
                        // Previous selection flags are cleared first; First throws if no earning
                        // code has the returned Id, and the catch below logs it and hides the
                        // indicator.
                        _vm.SelectedEarningCode = _vm.EarningCodes.First(e => e.ClientEarningCodeUid == args.Id);
                        _vm.SelectedEarningCodeIndex = _vm.EarningCodes.IndexOf(_vm.SelectedEarningCode);
                        _activityIndicator.HideActivityIndicator();
                    }
                    else if (args.ItemType == typeof(DepartmentModel).Name)
                    {
                        _vm.Departments?.ToList().ForEach(e => e.IsSelected = false);
                        // Matches the Uid that DepartmentLookup turned into a string.
                        _vm.SelectedDepartment = _vm.Departments.First(d => d.Uid == Convert.ToInt64(args.Id));
                        _vm.SelectedDepartmentIndex = _vm.Departments.IndexOf(_vm.SelectedDepartment);
                        _activityIndicator.HideActivityIndicator();
                    }
                    else if (args.ItemType == typeof(CategoryItem).Name)
                    {
                        // If no category matches, tmp is null and the following line throws into
                        // the catch below.
                        var tmp = _vm.LaborCategoryDetails.ToList().FirstOrDefault(e => e.Category.Id == args.CategoryId);
                        var selectedCategoryItem = tmp.CategoryItems.FirstOrDefault(c => c.LaborCategoryItemId == args.Id);
                        tmp.CategoryItems?.ForEach(e => e.IsSelected = false);
                        if (selectedCategoryItem != null)
                        {
                            tmp.SelectedCategory = selectedCategoryItem;
                            selectedCategoryItem.IsSelected = true;
                        }
                        // IndexOf gives -1 when no item matched, which falls to the else branch
                        // below.
                        var index = tmp.CategoryItems.IndexOf(selectedCategoryItem);

                        //if we have something selected, or had something previously selected
                        var codeSelections = _vm.LaborCodeSelections;

                        // The dictionary maps each category to its chosen item; for example,
                        // picking index 3 stores CategoryItems[3], and a later pick of index 0
                        // removes the category's entry.
                        if (codeSelections != null)
                        {
                            //if we didn't have a previous selection save the one for this category
                            if (!codeSelections.TryGetValue(tmp, out var selection))
                                codeSelections.Add(tmp, null);

                            //if we selected something save it
                            if (index > 0 && index < tmp.CategoryItems.Count)
                            {
                                selection = tmp.CategoryItems[index];
                                codeSelections[tmp] = selection;
                            }
                            else if (codeSelections[tmp] != null) //we selected the All option, and had a previous selection, remove the previous selection
                            {
                                codeSelections.Remove(tmp);
                            }
                        }
                        _activityIndicator.HideActivityIndicator();
                    }
                }
                catch (Exception ex)
                {
                    // Hiding here keeps the indicator from staying on when a selection cannot be
                    // applied.
                    _activityIndicator.HideActivityIndicator();
                    Logger.ReportException(ex);
                }
            });
        }

        private void UnsubscribeMessages()
        {
            // Both strings must match those used in SubscribeMessages or the handler stays
            // registered.
            MessagingCenter.Unsubscribe<string, LookupItem>("LocalSearchSelectedIndex", "LookupItemSelectedIndex");
        }

        #endregion
    }
}
