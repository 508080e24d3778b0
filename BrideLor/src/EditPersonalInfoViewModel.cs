/*
 * Backs the screen for editing an employee's name fields: it copies first, last, legal first and
 * middle names from the profile view model's personal model into bindable properties, validates
 * them, and sends an update through the employee profile service. First and last name are wrapped
 * in validatable objects with not-null-or-empty rules, which are checked per field through their
 * commands and together before saving. A save runs only when both rules pass, the field-change
 * check passes and the session is valid, and then only if the tap lock can be acquired. The model
 * is changed in place before the request and restored if the update does not succeed; a 200
 * response raises DataUpdated.
 */
using System;
using System.Windows.Input;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using BrideLor.Validations;
using Xamarin.Forms;

namespace BrideLor
{
    public class EditPersonalInfoViewModel : ViewModelBase, ITapLock
    {
        private readonly IActivityIndicator _activityIndicator;
        private EmployeePersonalModel _employeePersonalModel;
        private ValidatableObject<string> _fName;
        private ValidatableObject<string> _lName;
        private string _legalFirstName;
        private string _middleName;
        public TapLockVars TapLockVars { get; set; }
        public ICommand SaveCommand { get; private set; }
        public ValidatableObject<string> FirstName
        {
            get { return _fName; }
            set
            {
                _fName = value;
                OnPropertyChanged(nameof(FirstName));
            }
        }
        public ValidatableObject<string> LastName
        {
            get { return _lName; }
            set
            {
                _lName = value;
                OnPropertyChanged(nameof(LastName));
            }
        }
        public string LegalFirstName
        {
            get { return _legalFirstName; }
            set
            {
                _legalFirstName = value;
                OnPropertyChanged(nameof(LegalFirstName));
            }
        }
        public string MiddleName
        {
            get { return _middleName; }
            set
            {
                _middleName = value;
                OnPropertyChanged(nameof(MiddleName));
            }
        }

        public MyProfileViewModel MyProfileViewModel { get; set; }

        /// <summary>
        /// Each read of this property builds a new Command that runs only the first-name rule, so
        /// that field can be checked on its own.
        /// </summary>
        public ICommand ValidateFirstNameCommand => new Command(() => { ValidateFirstName(); });
        public ICommand ValidateLastNameCommand => new Command(() => { ValidateLastName(); });
        public EventHandler DataUpdated { get; set; }

        public EditPersonalInfoViewModel(MyProfileViewModel myProfileViewModel)
        {
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            SaveCommand = new Command(SavePersonalInfo);
            MyProfileViewModel = myProfileViewModel;
            _employeePersonalModel = myProfileViewModel.EmployeePersonal;
            _fName = new ValidatableObject<string>();
            _lName = new ValidatableObject<string>();
            // Validation rules are attached before the initial values are copied in from the
            // model's Name.
            AddValidations();
            FirstName.Value = _employeePersonalModel.Name.FirstName;
            LastName.Value = _employeePersonalModel.Name.LastName;
            LegalFirstName = _employeePersonalModel.Name.LegalFirstName;
            MiddleName = _employeePersonalModel.Name.MiddleName;
        }
        async void SavePersonalInfo()
        {
            // The field rules run first, so their messages appear even when nothing changed or the
            // session has expired; the || chain stops at the first failing check.
            if(!ValidateRequiredFields() || !ValidateFieldChange() || !Util.Instance.HasValidSession())
            {
                return;
            }
            if (!this.AcquireTapLock())
            {
                return;
            }

            // Snapshot of the current names, used by the finally block to undo the in-place edits
            // when updated stays false.
            var previousFirstName = _employeePersonalModel.Name.FirstName;
            var previousLastName = _employeePersonalModel.Name.LastName;
            var previousLegalFirstName = _employeePersonalModel.Name.LegalFirstName;
            var previousMiddleName = _employeePersonalModel.Name.MiddleName;
            var updated = false;
            try
            {
                Device.BeginInvokeOnMainThread(() => { _activityIndicator?.ShowActivityIndicator(); });

                // The model is updated before the request is sent; after a failed update the
                // previous values are put back in the finally block.
                _employeePersonalModel.Name.FirstName = _fName.Value?.Trim();
                _employeePersonalModel.Name.LastName = _lName.Value?.Trim();
                // Null values stay null through the ?. operator, so a field that was never filled
                // is not turned into an empty string.
                _employeePersonalModel.Name.LegalFirstName = _legalFirstName?.Trim();
                _employeePersonalModel.Name.MiddleName = _middleName?.Trim();
                var employeeProfileService = ServiceFactory.CreateEmployeeProfileService();
                var response =
                    await employeeProfileService.UpdateEmployeePersonalInfo(_employeePersonalModel);
                // Only status code 200 counts as success; any other code, including other 2xx
                // codes, leaves updated false and shows the generic error.
                if ((int)response.StatusCode == 200)
                {
                    updated = true;
                    // Listeners are raised after updated is set, and at this point the model
                    // already holds the trimmed new values.
                    DataUpdated?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    Device.BeginInvokeOnMainThread(() => { _activityIndicator?.HideActivityIndicator(); });
                    AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
                }
            }
			catch (AppNetworkError ex)
			{
				// Network errors are reported separately from other exceptions and show the app's
				// network message instead of the generic alert.
				Device.BeginInvokeOnMainThread(() => { _activityIndicator?.HideActivityIndicator(); });
				Logger.ReportException(ex);
				BrideLorMainApp.DisplayNetworkError();
			}
            catch (Exception ex)
            {
                Device.BeginInvokeOnMainThread(() => { _activityIndicator?.HideActivityIndicator(); });
                Logger.ReportException(ex);
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
            }
            finally
            {
                // Reached on every path, including the non-200 and exception paths, so the model
                // reverts to the snapshot whenever the request did not succeed.
                if (!updated)
                {
                    _employeePersonalModel.Name.FirstName = previousFirstName;
                    _employeePersonalModel.Name.LastName = previousLastName;
                    _employeePersonalModel.Name.LegalFirstName = previousLegalFirstName;
                    _employeePersonalModel.Name.MiddleName = previousMiddleName;
                }
                // This event is logged whether or not the update succeeded.
                Logger.TrackEvent("User updated personal information From My Profile");
            }
        }
        void AddValidations()
        {
            _fName.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = ResourceHandler.GetPropertyValue("lblFirstNameRequired") });
            _lName.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = ResourceHandler.GetPropertyValue("lblLastNameRequired") });
        }
        bool ValidateFirstName()
        {
            return _fName.Validate();
        }

        bool ValidateLastName()
        {
            return _lName.Validate();
        }

        bool ValidateRequiredFields()
        {
            // Both rules are evaluated into locals before they are combined, so a failing first
            // name does not skip the last-name check and both messages can appear together.
            var isValidFirstName = ValidateFirstName();
            var isValidLastName = ValidateLastName();
            return (isValidFirstName && isValidLastName);
        }

        bool ValidateFieldChange()
        {
            // Verifying if the information in the form is changed
            var isFirstNameChanged = Util.Instance.CompareStrings(_employeePersonalModel.Name.FirstName, _fName.Value);
            var isLastNameChanged = Util.Instance.CompareStrings(_employeePersonalModel.Name.LastName, _lName.Value);
            var isLegalFirstNameChanged = Util.Instance.CompareStrings(_employeePersonalModel.Name.LegalFirstName, _legalFirstName);
            var isMiddleNameChanged = Util.Instance.CompareStrings(_employeePersonalModel.Name.MiddleName, _middleName);

            // The four comparison results are added, and a total above zero lets the save go
            // ahead; the form values are compared before trimming against the values stored in the
            // model.
            return (isFirstNameChanged + isLastNameChanged + isLegalFirstNameChanged + isMiddleNameChanged) > 0;
        }

    }
}
