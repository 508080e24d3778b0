/*
 * Xamarin.Forms modal page for editing personal name fields, bound to the view model it is given.
 * The constructor hooks the view model's DataUpdated event, sets the binding context, builds the
 * XAML controls, then fills their text, placeholders and styles from resource strings. When
 * DataUpdated fires, the profile view model reloads and the modal is popped.
 */
using System;

using Xamarin.Forms;

namespace BrideLor
{
    public partial class EditPersonalInfoView : ContentPage
    {
        readonly IActivityIndicator _activityIndicator;
        EditPersonalInfoViewModel _editPerfonalInfoViewModel;

        public EditPersonalInfoView(EditPersonalInfoViewModel editPerfonalInfoViewModel)
        {
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            _editPerfonalInfoViewModel = editPerfonalInfoViewModel;
            // Subscribed here so that a DataUpdated notification reloads the profile and closes
            // this page.
            _editPerfonalInfoViewModel.DataUpdated += UpdateMyProfile;
            BindingContext = editPerfonalInfoViewModel;
            // Must run before LoadUIControls, because the named controls that method sets are
            // created here.
            InitializeComponent();
            LoadUIControls();
        }

        void LoadUIControls()
        {
            lblInfo.Text = ResourceHandler.GetPropertyValue("lblEditProfileInfo");
            lblInfo.Style = DeviceStyles.GetStyle_TimeCardDetails_LightLabel(AppConstants.Font14);
            personalInfoLabel.Text = ResourceHandler.GetPropertyValue("lblPersonalInfo");
            fNameLabel.Text = ResourceHandler.GetPropertyValue("lblFirstName");
            lNameLabel.Text = ResourceHandler.GetPropertyValue("lblLastName");
            legalFNameLabel.Text = ResourceHandler.GetPropertyValue("lblLegalFirstName");
            middleNameLabel.Text = ResourceHandler.GetPropertyValue("lblMiddleName");
            FNameEntry.Placeholder = ResourceHandler.GetPropertyValue("phFirstName");
            LNameEntry.Placeholder = ResourceHandler.GetPropertyValue("phLastName");
            LegalFNameEntry.Placeholder = ResourceHandler.GetPropertyValue("phLegalFirstName");
            btnSave.Text = ResourceHandler.GetPropertyValue("btnSaveChanges");
            btnSave.Style = DeviceStyles.GetStyle_CustomButtonBlue(AppConstants.Font14, 50);
            btnCancel.Text = ResourceHandler.GetPropertyValue("lblCancel");
            btnCancel.Style = DeviceStyles.GetStyle_BlueLabel(AppConstants.Font16);
            ModalHeader.CancelClicked += ClosePage;
            _activityIndicator.HideActivityIndicator();
        }

        async void UpdateMyProfile(object sender, EventArgs args)
        {
            // The profile view model is reloaded before the pop, then this modal closes with
            // animation.
            _editPerfonalInfoViewModel.MyProfileViewModel.LoadData(true);
            await Navigation.PopModalAsync(true);
        }

        /// <summary>
        /// The optional parameters let this method serve as the header's CancelClicked handler and
        /// also be called with no arguments.
        /// </summary>
        public void ClosePage(object sender = null, EventArgs args = null)
        {
            OnBackButtonPressed();
        }
    }
}
