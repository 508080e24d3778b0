/*
 * Shows a profile's pending changes, whose data comes from a view model built from two cancel
 * flags and a checkpoint instance id. The page binds to that view model and fills its labels and
 * button with localized text and styles. When the view model raises DataUpdated, the page pops
 * itself and broadcasts the view model's PendingInfoDeciderModel so that the profile screen can
 * refresh.
 */
using BrideLor.ViewModels.MyProfile;

using System;

using Xamarin.Forms;

namespace BrideLor
{
	public partial class PendingChangesView : ContentPage
    {
        readonly PendingChangesViewModel _pendingChangesViewModel;

        public PendingChangesView(bool cancelPersonalInfo, bool cancelContactInfo, Guid checkpointInstanceUid)
		{
			// This must run first, because the named controls used by LoadUIControls are only
			// created here.
			InitializeComponent();

            _pendingChangesViewModel = new PendingChangesViewModel(cancelPersonalInfo, cancelContactInfo, checkpointInstanceUid);
            // This is set before LoadUIControls, which passes BindingContext in when it builds the
            // iOS title.
            BindingContext = _pendingChangesViewModel;

            _pendingChangesViewModel.DataUpdated += RefreshMyProfile;

            LoadUIControls();
        }

        /// <summary>
        /// Loads the user interface controls with proper localized strings and page data.
        /// </summary>
        private void LoadUIControls()
        {
            //Load main toolbar title
            if (Device.RuntimePlatform == "iOS")
                vwPendingChanges.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);

            //Load data for header section
            lblInfo.Text = ResourceHandler.GetPropertyValue("lblEditProfileInfo");
            lblInfo.Style = DeviceStyles.GetStyle_TimeCardDetails_LightLabel(AppConstants.Font14);

            btnCancel.Text = ResourceHandler.GetPropertyValue("lblCancelChanges");
            btnCancel.Style = DeviceStyles.GetStyle_CustomButtonBlue(AppConstants.Font14, 50);

            lblInitiatedBy.Text = ResourceHandler.GetPropertyValue("InitiatedBy");
            lblInitiatedOn.Text = ResourceHandler.GetPropertyValue("InitiatedOn");

            //Header for table
            lblWhatChanged.Text = ResourceHandler.GetPropertyValue("lblWhatChanged");
            lblOldValue.Text = ResourceHandler.GetPropertyValue("lblOldValue");
            lblNewValue.Text = ResourceHandler.GetPropertyValue("lblNewValue");
        }

        /// <summary>
        /// Reloads the pending changes data on the page.
        /// </summary>
        public void RefreshButton_Clicked(object sender = null, EventArgs args = null)
        {
            // The default null arguments let code call this directly as well as from a button.
            _pendingChangesViewModel.LoadPendingChangesData();
        }

        /// <summary>
        /// Refreshs the user profile.
        /// </summary>
        private async void RefreshMyProfile(object sender, EventArgs e)
        {
            // The await finishes removing this page before subscribers to "RefreshMyProfile" get
            // the model.
            await Navigation.PopAsync();
            MessagingCenter.Send("MyProfile", "RefreshMyProfile", _pendingChangesViewModel.PendingInfoDeciderModel);
        }
    }
}
