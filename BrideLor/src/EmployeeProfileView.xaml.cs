/*
 * Shows one employee's profile page: the constructor builds an EmployeeProfileViewModel as the
 * binding context, fills in labels, wires the tap handlers and applies field visibility from the
 * directory configuration, then shows an activity indicator and starts loading data. When the view
 * model raises DataLoaded, UpdateView restyles the phone, email and manager labels on the UI
 * thread and hides the indicator. Tapping the phone or email label opens a tel or mailto URI, and
 * tapping the manager name pushes another instance of this page for the manager, passing on the
 * same configuration.
 */
using FormsToolkit;
using BrideLor.Helpers;
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmployeeProfileView : ContentPage
    {
        /// <summary>
        /// Platform activity indicator resolved through DependencyService; it is shown in the
        /// constructor and hidden only in UpdateView.
        /// </summary>
        readonly IActivityIndicator _activityIndicator;
        EmployeeProfileViewModel _employeeProfileViewModel;
        /// <summary>
        /// Directory configuration handed to this page and to every manager page opened from it;
        /// null means all fields are shown.
        /// </summary>
        DirectoryConfiguration _config;
        string _employeeId;

        public EmployeeProfileView(string employeeId, string pictureUrl, DirectoryConfiguration config)
        {
            InitializeComponent();
            _config = config;

            BindingContext = new EmployeeProfileViewModel();
            _employeeProfileViewModel = BindingContext as EmployeeProfileViewModel;
            _employeeId = employeeId;
            _employeeProfileViewModel.EmployeeId = employeeId;
            // An empty picture URL is stored as null, so a manager page opened with string.Empty
            // gets no picture URL.
            _employeeProfileViewModel.ProfilePictureUrl = string.IsNullOrEmpty(pictureUrl) ? null : pictureUrl;

            LoadUIControls();
            SetupTapGestures();
            SetFieldVisibility();

            // The indicator is shown just before loading starts, so it covers the whole load until
            // UpdateView hides it.
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            _activityIndicator.ShowActivityIndicator();

            _employeeProfileViewModel.LoadData();

            _employeeProfileViewModel.DataLoaded += UpdateView;
        }

        void LoadUIControls()
        {
            // The page title is set here only on iOS.
            if(Device.RuntimePlatform == "iOS")
            {
                var vwContentPage = this.FindByName<ContentPage>("vwEmployeeProfile");
                vwContentPage.Title = ToolbarTitleValue.GetNewPageTitle(this.StyleId, this.BindingContext);
            }

            reportsTo.Text = ResourceHandler.GetPropertyValue("lblReportsTo");
            workLocationLabel.Text = ResourceHandler.GetPropertyValue("lblWorkLocation");
            departmentLabel.Text = ResourceHandler.GetPropertyValue("lblDepartment");
        }

        /// <summary>
        /// Both parameters are optional so the method can be called directly as well as from a
        /// Clicked event; it reloads through the same view model, which raises DataLoaded again.
        /// </summary>
        public void RefreshButton_Clicked(object sender = null, EventArgs args = null)
        {
            _employeeProfileViewModel?.LoadData();
        }

        void UpdateView(object sender, EventArgs e)
        {
            // Every label change and the indicator hide run inside this callback, so they happen
            // on the UI thread whatever thread raises DataLoaded.
            Device.BeginInvokeOnMainThread(() =>
            {
                // A missing phone number gets the italic light style in gray; otherwise the font
                // attributes are cleared and the text turns blue to mark it as tappable.
                if (_employeeProfileViewModel.noWorkPhone)
                {
                    phoneNumber.Style = DeviceStyles.GetStyle_Italic_Light_Label();
                    phoneNumber.TextColor = AppConstants.ColorGray2;
                }
                else
                {
                    phoneNumber.FontAttributes = FontAttributes.None;
                    phoneNumber.TextColor = AppConstants.ColorBlue2;
                }

                // Email uses the same gray-or-blue styling as the phone number, driven by
                // noWorkEmail.
                if (_employeeProfileViewModel.noWorkEmail)
                {
                    emailId.Style = DeviceStyles.GetStyle_Italic_Light_Label();
                    emailId.TextColor = AppConstants.ColorGray2;
                }
                else
                {
                    emailId.FontAttributes = FontAttributes.None;
                    emailId.TextColor = AppConstants.ColorBlue2;
                }

                // Only the manager name's color changes; its tap handler checks noManager
                // separately.
                if (_employeeProfileViewModel.noManager)
                {
                    managerName.TextColor = AppConstants.ColorGray2;
                }
                else
                {
                    managerName.TextColor = AppConstants.ColorBlue2;
                }

                _activityIndicator.HideActivityIndicator();
            });
        }

        void SetupTapGestures()
        {
            // Allows us to tap the phone number and turn the app into a phone.
            TapGestureRecognizer workPhoneNumberTap = new TapGestureRecognizer();
            workPhoneNumberTap.Tapped += (sender, e) =>
            {
                if (!_employeeProfileViewModel.noWorkPhone)
                {
                    Logger.TrackEvent("User initiated a call from Employee Profile");
                    // Hyphens are removed and +1 is put in front, so "555-123-4567" becomes
                    // "tel:+15551234567"; other characters in the label text are left unchanged.
                    Device.OpenUri(new Uri(String.Format("tel:{0}", "+1" + Regex.Replace(phoneNumber.Text, "-", ""))));
                }
            };
            phoneNumber.GestureRecognizers.Add(workPhoneNumberTap);

            // Allows us to tap the mail label and turn the app into a email app.
            TapGestureRecognizer mailIconTap = new TapGestureRecognizer();
            mailIconTap.Tapped += (sender, e) =>
            {
                if(!_employeeProfileViewModel.noWorkEmail)
                {
                    Logger.TrackEvent("User sent email from Employee Profile");
                    Device.OpenUri(new Uri(String.Format("mailto:{0}", emailId.Text)));
                }

            };
            emailId.GestureRecognizers.Add(mailIconTap);

            // Makes the manager name clickable if manager exists
            var tapToManagerProfile = new TapGestureRecognizer();
            tapToManagerProfile.Tapped += async (sender, e) =>
            {
                if (!_employeeProfileViewModel.noManager)
                {
                    // A null ManagerId becomes an empty string before it is passed to the new
                    // page.
                    var managerId = _employeeProfileViewModel.ManagerId ?? string.Empty;
                    Logger.TrackEvent("User accessed Manager Profile");
                    // The manager page gets the same configuration and an empty picture URL, and
                    // is pushed without animation.
                    await Navigation.PushAsync(new EmployeeProfileView(managerId, string.Empty, _config), false);
                }
            };
            managerName.GestureRecognizers.Add(tapToManagerProfile);
        }

        void SetFieldVisibility()
        {
            // With a null config or null Fields, all six fields are shown; an empty Fields list
            // sets nothing, so each flag keeps the value the view model already holds.
            if(_config != null && _config.Fields != null)
            {
                foreach(var field in _config.Fields)
                {
                    // FieldId 1 to 6 map to picture, job title, department, work location, work
                    // phone and work email; any other id is ignored, and when an id appears more
                    // than once, the last entry wins.
                    switch(field.FieldId)
                    {
                        case 1:
                            _employeeProfileViewModel.IsProfilePictureVisible = field.IsEnabled;
                            break;
                        case 2:
                            _employeeProfileViewModel.IsJobTitleVisible = field.IsEnabled;
                            break;
                        case 3:
                            _employeeProfileViewModel.IsDepartmentVisible = field.IsEnabled;
                            break;
                        case 4:
                            _employeeProfileViewModel.IsWorkLocationVisible = field.IsEnabled;
                            break;
                        case 5:
                            _employeeProfileViewModel.IsWorkPhoneVisible = field.IsEnabled;
                            break;
                        case 6:
                            _employeeProfileViewModel.IsWorkEmailVisible = field.IsEnabled;
                            break;
                    }
                }
            }
            else
            {
                _employeeProfileViewModel.IsProfilePictureVisible = true;
                _employeeProfileViewModel.IsJobTitleVisible = true;
                _employeeProfileViewModel.IsDepartmentVisible = true;
                _employeeProfileViewModel.IsWorkLocationVisible = true;
                _employeeProfileViewModel.IsWorkPhoneVisible = true;
                _employeeProfileViewModel.IsWorkEmailVisible = true;
            }
        }
    }
}
