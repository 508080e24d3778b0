/*
 * Lets a user edit an employee's home and work emails, home, work and mobile phones and, when the
 * loaded country is "USA", the legal address. The constructor copies values from the profile view
 * model's employee contact into validatable fields and picker lists. Per-field commands validate
 * single inputs, and a zip lookup fills city, state and county. SaveCommand validates everything
 * and builds pipe-separated phone strings. Only if some value changed does it write the edits into
 * that contact model, post it through the employee profile service and raise DataUpdated on HTTP
 * 200.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Newtonsoft.Json;
using BrideLor.Services;
using BrideLor.Services.Factory;
using BrideLor.Validations;
using BrideLor.ViewModels;
using Xamarin.Forms;

namespace BrideLor
{
	/// <summary>
	/// Implements ITapLock so SaveContactInfo can refuse a second tap while a save is running;
	/// TapLockVars holds that lock's state.
	/// </summary>
	public class EditContactInfoViewModel : ViewModelBase, ITapLock
	{
		/// <summary>
		/// Stored phones use "|" in place of the brackets, with hyphens and spaces dropped; see
		/// ValidateFieldChange for a traced example.
		/// </summary>
		private const string PHONE_SEPERATOR = "|";
		private const string PHONE_OPENBRACKET = "(";
		private const string PHONE_CLOSEBRACKET = ")";
		private const string PHONE_HYPHEN = "-";
		private const string EMPTY_PHONE_PLACEHOLDER = "|||";

		private readonly IActivityIndicator _activityIndicator;
		/// <summary>
		/// Taken from MyProfileViewModel.EmployeeContact. It is the baseline for change detection
		/// and the object that receives the edits on save.
		/// </summary>
		private EmployeeContactModel _employeeContactModel;
		/// <summary>
		/// Zip last sent to the lookup, so the same value is not looked up twice in a row.
		/// </summary>
		private string _zipCodeLastChecked;
		/// <summary>
		/// Set by ValidateFieldChange to the storage form of each phone; SaveContactInfo writes
		/// these, so they are only current after that method runs.
		/// </summary>
		private string homePhone;
		private string workPhone;
		private string mobilePhone;

		public TapLockVars TapLockVars { get; set; }
		public ICommand SaveCommand { get; private set; }

		private ValidatableObject<string> _homeEmail;
		public ValidatableObject<string> HomeEmail
		{
			get => _homeEmail;
			set
			{
				_homeEmail = value;
				OnPropertyChanged(nameof(HomeEmail));
			}
		}

		private ValidatableObject<string> _workEmail;
		public ValidatableObject<string> WorkEmail
		{
			get => _workEmail;
			set
			{
				_workEmail = value;
				OnPropertyChanged(nameof(WorkEmail));
			}
		}

		private ValidatableObject<string> _homePhone;
		public ValidatableObject<string> HomePhone
		{
			get => _homePhone;
			set
			{
				_homePhone = value;
				OnPropertyChanged(nameof(HomePhone));
			}
		}

		private ValidatableObject<string> _workPhone;
		public ValidatableObject<string> WorkPhone
		{
			get => _workPhone;
			set
			{
				_workPhone = value;
				OnPropertyChanged(nameof(WorkPhone));
			}
		}

		private string _workPhoneExtn;
		public string WorkPhoneExtn
		{
			get => _workPhoneExtn;
			set
			{
				_workPhoneExtn = value;
				OnPropertyChanged(nameof(WorkPhoneExtn));
			}
		}

		private ValidatableObject<string> _mobilePhone;
		public ValidatableObject<string> MobilePhone
		{
			get => _mobilePhone;
			set
			{
				_mobilePhone = value;
				OnPropertyChanged(nameof(MobilePhone));
			}
		}

		private ValidatableObject<string> _addressLine1;
		public ValidatableObject<string> AddressLine1
		{
			get => _addressLine1;
			set
			{
				_addressLine1 = value;
				OnPropertyChanged(nameof(AddressLine1));
			}
		}

		private string _suite;
		public string Suite
		{
			get => _suite;
			set
			{
				_suite = value;
				OnPropertyChanged(nameof(Suite));
			}
		}

		private string _addressLine2;
		public string AddressLine2
		{
			get => _addressLine2;
			set
			{
				_addressLine2 = value;
				OnPropertyChanged(nameof(AddressLine2));
			}
		}

		private ValidatableObject<string> _zip;
		public ValidatableObject<string> Zip
		{
			get => _zip;
			set
			{
				_zip = value;
				OnPropertyChanged(nameof(Zip));
			}
		}

		private ValidatableObject<string> _city;
		public ValidatableObject<string> City
		{
			get => _city;
			set
			{
				_city = value;
				OnPropertyChanged(nameof(City));
			}
		}

		private ValidatableObject<string> _state;
		public ValidatableObject<string> State
		{
			get => _state;
			set
			{
				_state = value;
				OnPropertyChanged(nameof(State));
			}
		}

		private string _county;
		public string County
		{
			get => _county;
			set
			{
				_county = value;
				OnPropertyChanged(nameof(County));
			}
		}

		private string _country;
		public string Country
		{
			get => _country;
			set
			{
				_country = value;
				OnPropertyChanged(nameof(Country));
			}
		}

		private bool _isCountryUSA;
		public bool IsCountryUSA
		{
			get => _isCountryUSA;
			set
			{
				_isCountryUSA = value;
				OnPropertyChanged(nameof(IsCountryUSA));
			}
		}

		public List<SystemLookup> PrefixList { get; set; }
		public List<SystemLookup> SuffixList { get; set; }
		public List<string> CountryCodeList { get; set; }
		public List<string> StateCodeList { get; set; }

		/// <summary>
		/// Created empty on first read, so bindings never receive null before the constructor fills
		/// it.
		/// </summary>
		private List<string> _countryList;
		public List<string> CountryList
		{
			get {
				if (_countryList == null)
				{
					_countryList = new List<string>();
				}
				return _countryList; }
			set
			{
				_countryList = value;
				OnPropertyChanged(nameof(CountryList));
			}
		}

		private List<string> _stateList;
		public List<string> StateList
		{
			get {
				if (_stateList == null)
				{
					_stateList = new List<string>();
				}
				return _stateList; }
			set
			{
				_stateList = value;
				OnPropertyChanged(nameof(StateList));
			}
		}

	    /// <summary>
	    /// Set by ZipChangedCommand; FillCityStateUsingZip runs a lookup only while it is true.
	    /// </summary>
	    public bool ShouldCheckZip { get; set; }

		private int _selectedStateIndex;
		/// <summary>
		/// A stored negative index reads back as 0. After the constructor stores -1, ValidateState
		/// therefore picks StateCodeList[0] when the list is not empty.
		/// </summary>
		public int SelectedStateIndex
		{
			get
			{
				if (_selectedStateIndex < 0)
				{
					_selectedStateIndex = 0;
				}
				return _selectedStateIndex;
			}
			set
			{
				_selectedStateIndex = value;
				OnPropertyChanged(nameof(SelectedStateIndex));
			}
		}

		private int _selectedCountryIndex;
		public int SelectedCountryIndex
		{
			get
			{
				if (_selectedCountryIndex < 0)
				{
					_selectedCountryIndex = 0;
				}
				return _selectedCountryIndex;
			}
			set
			{
				_selectedCountryIndex = value;
				OnPropertyChanged(nameof(SelectedCountryIndex));
			}
		}

		public MyProfileViewModel MyProfileViewModel { get; set; }
        /// <summary>
        /// Each get returns a new Command; the field commands only run their validator and discard
        /// the result.
        /// </summary>
        public ICommand ValidateAddressLine1Command
        {
            get
			{
                return new Command(() => { ValidateAddressLine1(); });
			}
		}

        /// <summary>
        /// Bound to leaving the zip field; the guards inside FillCityStateUsingZip decide whether a
        /// lookup happens.
        /// </summary>
        public ICommand FillCityStateUsingZipCommand => new Command(async () => { await FillCityStateUsingZip(); });
        public ICommand ZipChangedCommand => new Command(() => { ShouldCheckZip = true; });

        /// <summary>
        /// Appends a hyphen after five digits; see MaskZip.
        /// </summary>
        public ICommand MaskZipCommand => new Command(MaskZip);

        public ICommand ValidateCityCommand
		{
			get
			{
                return new Command(() => { ValidateCity(); });
			}
		}

        public ICommand ValidateStateCommand
        {
            get
            {
                return new Command(() => { ValidateState(); });
            }
        }

        public ICommand ValidateHomeEmailCommand
        {
            get
            {
                return new Command(() => { ValidateHomeEmail(); });
            }
        }

        public ICommand ValidateWorkEmailCommand
        {
            get
            {
                return new Command(() => { ValidateWorkEmail(); });
            }
        }

        public ICommand ValidateHomePhoneCommand
        {
            get
            {
                return new Command(() => { ValidateHomePhone(); });
            }
        }

        public ICommand ValidateWorkPhoneCommand
        {
            get
            {
                return new Command(() => { ValidateWorkPhone(); });
            }
        }

        public ICommand ValidateMobilePhoneCommand
        {
            get
            {
                return new Command(() => { ValidateMobilePhone(); });
            }
        }

        public ICommand ValidateCountryCommand
	    {
	        get
	        {
	            // Maps the picker index to a country code; an index outside CountryCodeList clears
	            // Country rather than throwing.
	            return new Command(() =>
	                {
	                    if (SelectedCountryIndex >= 0 && SelectedCountryIndex < CountryCodeList.Count)
	                    {
	                        Country = CountryCodeList[SelectedCountryIndex];
	                    }
	                    else
	                    {
	                        Country = string.Empty;
	                    }
	                }
	            );
	        }
	    }

		/// <summary>
		/// Raised only after the server answers HTTP 200 to a save.
		/// </summary>
		public EventHandler DataUpdated { get; set; }

		public EditContactInfoViewModel(MyProfileViewModel myProfileViewModel)
		{
            // IActivityIndicator may be unregistered, so every use below goes through ?..
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            SaveCommand = new Command(SaveContactInfo);
            MyProfileViewModel = myProfileViewModel;
            _employeeContactModel = MyProfileViewModel.EmployeeContact;

            // Backing fields are created directly so AddValidations attaches its rules to these
            // instances; assigning a new object through a setter later would yield one without
            // rules.
            _addressLine1 = new ValidatableObject<string>();
            _zip = new ValidatableObject<string>();
            _city = new ValidatableObject<string>();
            _state = new ValidatableObject<string>();
            _homeEmail = new ValidatableObject<string>();
            _workEmail = new ValidatableObject<string>();
            _homePhone = new ValidatableObject<string>();
            _workPhone = new ValidatableObject<string>();
            _mobilePhone = new ValidatableObject<string>();

            AddValidations();

            // Blank stored values are skipped, so the matching ValidatableObject keeps its default
            // value.
            if (!string.IsNullOrWhiteSpace(_employeeContactModel.HomeEmail.Email))
            {
                HomeEmail.Value = _employeeContactModel.HomeEmail.Email;
            }
            if (!string.IsNullOrWhiteSpace(_employeeContactModel.WorkEmail.Email))
            {
                WorkEmail.Value = _employeeContactModel.WorkEmail.Email;
            }
            if (!string.IsNullOrWhiteSpace(_employeeContactModel.HomePhone.PhoneNumber))
            {
                HomePhone.Value = _employeeContactModel.HomePhone.PhoneNumber;
            }
            if (!string.IsNullOrWhiteSpace(_employeeContactModel.WorkPhone.PhoneNumber))
            {
                // A stored work phone longer than 13 characters carries an extension after the
                // last "|". For example, "|555|1234567|89" gives WorkPhone "|555|1234567|" and
                // WorkPhoneExtn "89".
                if (_employeeContactModel.WorkPhone.PhoneNumber.Length > 13)
                {
                    WorkPhone.Value = _employeeContactModel.WorkPhone.PhoneNumber.Substring(0, _employeeContactModel.WorkPhone.PhoneNumber.LastIndexOf('|') + 1);
                    WorkPhoneExtn = _employeeContactModel.WorkPhone.PhoneNumber.Split('|').LastOrDefault();
                }
                else
                {
                    WorkPhone.Value = _employeeContactModel.WorkPhone.PhoneNumber;
                    WorkPhoneExtn = string.Empty;
                }
            }
            if (!string.IsNullOrWhiteSpace(_employeeContactModel.HomeMobile.PhoneNumber))
            {
                MobilePhone.Value = _employeeContactModel.HomeMobile.PhoneNumber;
            }
            // Without a legal address the address fields stay at their defaults.
            if (_employeeContactModel.LegalAddress != null)
            {
                AddressLine1.Value = _employeeContactModel.LegalAddress.Line1;
                Suite = _employeeContactModel.LegalAddress.Suite;
                AddressLine2 = _employeeContactModel.LegalAddress.Line2;
                Zip.Value = _employeeContactModel.LegalAddress.Zip;
                City.Value = _employeeContactModel.LegalAddress.City;
                State.Value = _employeeContactModel.LegalAddress.State;
                County = _employeeContactModel.LegalAddress.County;
                Country = _employeeContactModel.LegalAddress.Country;
            }

            // Codes and display names are projected from the same lookups in the same order, so an
            // index chosen in a name list addresses the matching code.
            if (MyProfileViewModel != null)
            {
                PrefixList = MyProfileViewModel.PrefixList;
                SuffixList = MyProfileViewModel.SuffixList;
                CountryCodeList = MyProfileViewModel.CountryLookups.Select(c => c.Code).ToList();
                CountryList = MyProfileViewModel.CountryLookups.Select(c => c.Name).ToList();
                StateCodeList = MyProfileViewModel.StateLookups.Select(s => s.Code).ToList();
                StateList = MyProfileViewModel.StateLookups.Select(s => s.Name).ToList();
            }

            // Falls back to empty lists so later Count and FindIndex calls work even without
            // lookups.
            PrefixList = PrefixList ?? new List<SystemLookup>();
            SuffixList = SuffixList ?? new List<SystemLookup>();
            ShouldCheckZip = false;
            StateCodeList = StateCodeList ?? new List<string>();
            CountryCodeList = CountryCodeList ?? new List<string>();
            // Address editing is on only when the stored country is exactly "USA"; the comparison
            // is case-sensitive and is made only here.
            if (!string.IsNullOrWhiteSpace(Country) && Country.Equals("USA"))
            {
                IsCountryUSA = true;
                if (!string.IsNullOrWhiteSpace(State.Value))
                {
                    // FindIndex returns -1 when the stored state code is not in the list.
                    SelectedStateIndex = StateCodeList.FindIndex(str => str == State.Value);
                }
                else
                {
                    SelectedStateIndex = -1;
                }
                SelectedCountryIndex = CountryCodeList.FindIndex(str => str == Country);
            }
            else
            {
                IsCountryUSA = false;
            }

            // An empty last-checked zip lets the first non-empty zip trigger a lookup.
            _zipCodeLastChecked = string.Empty;
		}

		/// <summary>
		/// async void because it runs from a Command. The guards short-circuit in order, so
		/// ValidateFieldChange, which builds the phone strings, runs only after every field has
		/// passed validation.
		/// </summary>
		private async void SaveContactInfo()
		{
			if (!ValidateRequiredFields() || !ValidateFieldChange() || !Util.Instance.HasValidSession(false) || !this.AcquireTapLock())
			{
				return;
			}
			try
			{
                // Indicator calls are posted to the main thread because the code after the await
                // may resume elsewhere.
                Device.BeginInvokeOnMainThread(() => _activityIndicator?.ShowActivityIndicator());
                // Emails are trimmed before writing, while the change check compares them
                // untrimmed.
                _employeeContactModel.HomeEmail.Email = _homeEmail.Value?.Trim();
				_employeeContactModel.WorkEmail.Email = _workEmail.Value?.Trim();
				_employeeContactModel.HomePhone.PhoneNumber = homePhone;
				_employeeContactModel.WorkPhone.PhoneNumber = workPhone;
				_employeeContactModel.HomeMobile.PhoneNumber = mobilePhone;
				// Address fields are written only in USA mode, matching what
				// ValidateRequiredFields and ValidateFieldChange check.
				if (IsCountryUSA)
				{
					_employeeContactModel.LegalAddress.Line1 = _addressLine1.Value?.Trim();
					_employeeContactModel.LegalAddress.Suite = _suite?.Trim();
					_employeeContactModel.LegalAddress.Line2 = _addressLine2?.Trim();
					// All hyphens are removed, so "12345-6789" is stored as "123456789".
					_employeeContactModel.LegalAddress.Zip = _zip.Value?.Replace("-", "").Trim();
					_employeeContactModel.LegalAddress.City = _city.Value?.Trim();
					_employeeContactModel.LegalAddress.State = _state.Value?.Trim();
					_employeeContactModel.LegalAddress.County = _county?.Trim();
					_employeeContactModel.LegalAddress.Country = _country?.Trim();
				}
				var response = await ServiceFactory.CreateEmployeeProfileService().UpdateEmployeeContactInfo(_employeeContactModel);
				// Only the non-200 and exception paths hide the indicator inside this method.
				if (response.StatusCode == System.Net.HttpStatusCode.OK)
				{
					DataUpdated?.Invoke(this, EventArgs.Empty);
				}
				else
				{
                    Device.BeginInvokeOnMainThread(() => _activityIndicator?.HideActivityIndicator());
					AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
				}
			}
			catch (AppNetworkError anex)
			{
                Device.BeginInvokeOnMainThread(() => _activityIndicator?.HideActivityIndicator());
				Logger.ReportException(anex);
				BrideLorMainApp.DisplayNetworkError();
			}
			catch (Exception ex)
			{
                Device.BeginInvokeOnMainThread(() => _activityIndicator?.HideActivityIndicator());
				Logger.ReportException(ex);
				AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
			}
			finally
			{
				// Runs after success, failure or exception alike.
				Logger.TrackEvent("User updated contact information From My Profile");
			}
		}

		/// <summary>
		/// Only the address fields and the zip have a not-empty rule; the emails and phones have
		/// only format rules, and the zip also gets a length rule.
		/// </summary>
		private void AddValidations()
		{
			_addressLine1.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = ResourceHandler.GetPropertyValue("lblAddressLine1Required") });
			_zip.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = ResourceHandler.GetPropertyValue("lblZipRequired") });
			_zip.Validations.Add(new ZipLengthRule<string> { ValidationMessage = ResourceHandler.GetPropertyValue("lblZipLegth") });
			_city.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = ResourceHandler.GetPropertyValue("lblCityRequired") });
			_state.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = ResourceHandler.GetPropertyValue("lblStateRequired") });
			_homeEmail.Validations.Add(new EmailRule<string> { ValidationMessage = ResourceHandler.GetPropertyValue("lblInvalidEmail") });
			_workEmail.Validations.Add(new EmailRule<string> { ValidationMessage = ResourceHandler.GetPropertyValue("lblInvalidEmail") });
			_homePhone.Validations.Add(new PhoneLengthRule<string> { ValidationMessage = ResourceHandler.GetPropertyValue("lblInvalidPhoneNumber") });
			_workPhone.Validations.Add(new PhoneLengthRule<string> { ValidationMessage = ResourceHandler.GetPropertyValue("lblInvalidPhoneNumber") });
			_mobilePhone.Validations.Add(new PhoneLengthRule<string> { ValidationMessage = ResourceHandler.GetPropertyValue("lblInvalidPhoneNumber") });
		}

		private bool ValidateAddressLine1()
		{
			return _addressLine1.Validate();
		}

		/// <summary>
		/// Runs when exactly five characters are present, so "12345" becomes "12345-"; any other
		/// length is left as is.
		/// </summary>
		private void MaskZip()
		{
			if (!string.IsNullOrWhiteSpace(_zip.Value) && _zip.Value.Length == 5)
			{
				Zip.Value += "-";
			}
		}

		/// <summary>
		/// Strips trailing hyphens before validating, so a masked "12345-" validates as "12345" and
		/// the field shows the stripped value.
		/// </summary>
		private bool ValidateZip()
	    {
	        if (!string.IsNullOrWhiteSpace(_zip.Value) && _zip.Value.EndsWith("-", StringComparison.InvariantCulture))
		    {
		        Zip.Value = _zip.Value.TrimEnd('-');
		    }
		    return _zip.Validate();
        }

	    /// <summary>
	    /// Looks up the zip on the server and fills City, State, County and the state picker.
	    /// </summary>
	    private async Task FillCityStateUsingZip()
	    {
	        // Runs only after a zip edit, and only if the value differs from the last lookup
	        // ignoring case.
	        if (ShouldCheckZip && string.Compare(_zipCodeLastChecked, _zip.Value, true) != 0)
	        {
	                // Recorded before validation, so an invalid zip is not rechecked until it
	                // changes.
	                _zipCodeLastChecked = _zip.Value;
	            if (!ValidateZip() || string.IsNullOrWhiteSpace(_zip.Value))
	            {
	                return;
	            }

	            IEmployeeProfileService employeeProfileService = ServiceFactory.CreateEmployeeProfileService();
	            try
	            {
	                HttpResponseMessage response = await employeeProfileService.CheckZipCode(Util.Instance.SelectedClient.ClientId, Util.Instance.SelectedClient.EmployeeUid.GetValueOrDefault(), _zip.Value);
	                // Reset only once a response arrives; if CheckZipCode throws, the flag stays
	                // true and the same zip is skipped by the last-checked test.
	                ShouldCheckZip = false;
	                if (response.StatusCode == System.Net.HttpStatusCode.OK)
	                {
	                    string contentResponse = await response.Content.ReadAsStringAsync();
	                    ZipCodeModel zipCodeModel = JsonConvert.DeserializeObject<ZipCodeModel>(contentResponse);
	                    if (zipCodeModel != null)
	                    {
	                        City.Value = zipCodeModel.City;
	                        State.Value = zipCodeModel.State;
	                        County = zipCodeModel.CountyName;
	                        // The state code is matched ignoring case; no match stores -1, which
	                        // the getter reads as 0.
	                        SelectedStateIndex = StateCodeList.FindIndex(obj => string.Compare(obj, State.Value, true) == 0);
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
	                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
	            }
	        }
	    }

        private bool ValidateCity()
	    {
	        return _city.Validate();
        }

        /// <summary>
        /// The state comes from the picker rather than typed text, so the picked code is copied
        /// into _state before validating; an out-of-range index empties it and fails the required
        /// rule.
        /// </summary>
        private bool ValidateState()
        {
            if (SelectedStateIndex >= 0 && SelectedStateIndex < StateCodeList.Count)
            {
                _state.Value = StateCodeList[SelectedStateIndex];
            }
            else
            {
                _state.Value = string.Empty;
            }
            return _state.Validate();
        }

        private bool ValidateHomeEmail()
	    {
	        return _homeEmail.Validate();
        }

        private bool ValidateWorkEmail()
        {
            return _workEmail.Validate();
        }

        private bool ValidateHomePhone()
        {
            return _homePhone.Validate();
        }

        private bool ValidateWorkPhone()
        {
            return _workPhone.Validate();
        }

        private bool ValidateMobilePhone()
        {
            return _mobilePhone.Validate();
        }

        /// <summary>
        /// Every validator runs before the results are combined, so each invalid field shows its
        /// message instead of stopping at the first failure.
        /// </summary>
        private bool ValidateRequiredFields()
		{
			bool isEmailValid = ValidateHomeEmail();
			bool isWorkEmailValid = ValidateWorkEmail();
			bool isHomePhoneValid = ValidateHomePhone();
			bool isWorkPhoneValid = ValidateWorkPhone();
			bool isMobilePhoneValid = ValidateMobilePhone();
			// Address validation applies only in USA mode.
			if (IsCountryUSA)
			{
				bool isAddressValid = ValidateAddressLine1();
				bool isZipValid = ValidateZip();
				bool isCityValid = ValidateCity();
				bool isStateValid = ValidateState();

                return isAddressValid && isZipValid && isCityValid && isStateValid && isEmailValid && isWorkEmailValid && isHomePhoneValid && isWorkPhoneValid && isMobilePhoneValid;
			}
            return isEmailValid && isWorkEmailValid && isHomePhoneValid && isWorkPhoneValid && isMobilePhoneValid;
		}

		/// <summary>
		/// Also stores the storage form of each phone in homePhone, workPhone and mobilePhone,
		/// which SaveContactInfo relies on. The CompareStrings results are summed, and the save
		/// goes ahead only if the sum is positive.
		/// </summary>
		private bool ValidateFieldChange()
		{
			// Example: "(555) 123-4567" becomes "|555| 123-4567", then "|555|1234567", plus the
			// trailing "|", giving "|555|1234567|" (13 characters). A blank input gives null.
			homePhone = !string.IsNullOrWhiteSpace(_homePhone.Value) ? _homePhone.Value.Trim().Replace(PHONE_OPENBRACKET, PHONE_SEPERATOR).Replace(PHONE_CLOSEBRACKET, PHONE_SEPERATOR).Replace(PHONE_HYPHEN, "").Replace(" ", "") + PHONE_SEPERATOR : null;
			// The extension follows the trailing separator; a null extension adds nothing, so a
			// work phone without one has the same 13-character form as the others.
			workPhone = !string.IsNullOrWhiteSpace(_workPhone.Value) ? _workPhone.Value.Trim().Replace(PHONE_OPENBRACKET, PHONE_SEPERATOR).Replace(PHONE_CLOSEBRACKET, PHONE_SEPERATOR).Replace(PHONE_HYPHEN, "").Replace(" ", "") + PHONE_SEPERATOR + _workPhoneExtn : null;
			mobilePhone = !string.IsNullOrWhiteSpace(_mobilePhone.Value) ? _mobilePhone.Value.Trim().Replace(PHONE_OPENBRACKET, PHONE_SEPERATOR).Replace(PHONE_CLOSEBRACKET, PHONE_SEPERATOR).Replace(PHONE_HYPHEN, "").Replace(" ", "") + PHONE_SEPERATOR : null;

			// In USA mode the address fields also count, with the zip compared after removing its
			// hyphens.
			if (IsCountryUSA)
			{
				return Util.Instance.CompareStrings(_employeeContactModel.HomeEmail.Email, _homeEmail.Value)
					+ Util.Instance.CompareStrings(_employeeContactModel.WorkEmail.Email, _workEmail.Value)
					+ Util.Instance.CompareStrings(_employeeContactModel.HomePhone.PhoneNumber, homePhone)
					+ Util.Instance.CompareStrings(_employeeContactModel.WorkPhone.PhoneNumber, workPhone)
					+ Util.Instance.CompareStrings(_employeeContactModel.HomeMobile.PhoneNumber, mobilePhone)
					+ Util.Instance.CompareStrings(_employeeContactModel.LegalAddress.Line1, _addressLine1.Value)
					+ Util.Instance.CompareStrings(_employeeContactModel.LegalAddress.Suite, _suite)
					+ Util.Instance.CompareStrings(_employeeContactModel.LegalAddress.Line2, _addressLine2)
					+ Util.Instance.CompareStrings(_employeeContactModel.LegalAddress.Zip, _zip.Value.Replace("-",""))
					+ Util.Instance.CompareStrings(_employeeContactModel.LegalAddress.City, _city.Value)
					+ Util.Instance.CompareStrings(_employeeContactModel.LegalAddress.State, _state.Value)
					+ Util.Instance.CompareStrings(_employeeContactModel.LegalAddress.County, _county)
					+ Util.Instance.CompareStrings(_employeeContactModel.LegalAddress.Country, _country) > 0;
			}
			// Outside USA mode only the emails and phones decide whether anything changed.
			return Util.Instance.CompareStrings(_employeeContactModel.HomeEmail.Email, _homeEmail.Value)
				+ Util.Instance.CompareStrings(_employeeContactModel.WorkEmail.Email, _workEmail.Value)
				+ Util.Instance.CompareStrings(_employeeContactModel.HomePhone.PhoneNumber, homePhone)
				+ Util.Instance.CompareStrings(_employeeContactModel.WorkPhone.PhoneNumber, workPhone)
				+ Util.Instance.CompareStrings(_employeeContactModel.HomeMobile.PhoneNumber, mobilePhone) > 0;
		}
	}
}
