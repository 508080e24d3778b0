/*
 * Modal page for editing contact information, bound to the view model it receives. When the view
 * model raises DataUpdated, the page reloads the profile view model's data and then pops itself.
 * The header's cancel goes through OnBackButtonPressed.
 */
using System;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class EditContactInfoView : ContentPage
    {
        readonly IActivityIndicator _activityIndicator;
        readonly EditContactInfoViewModel _editContactInfoViewModel;

        public EditContactInfoView(EditContactInfoViewModel editContactInfoViewModel)
        {
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            _editContactInfoViewModel = editContactInfoViewModel;
            _editContactInfoViewModel.DataUpdated += UpdateMyProfile;
            BindingContext = editContactInfoViewModel;
            InitializeComponent();
            ModalHeader.CancelClicked += ClosePage;
            // DependencyService.Get may return null, hence the null-conditional call.
            _activityIndicator?.HideActivityIndicator();
        }

        async void UpdateMyProfile(object sender, EventArgs args)
        {
            // Refreshes the profile view model before the pop, so the page beneath can show the
            // update.
            _editContactInfoViewModel.MyProfileViewModel.LoadData(true);
            await Navigation.PopModalAsync(true);
        }

        public void ClosePage(object sender = null, EventArgs args = null)
        {
            OnBackButtonPressed();
        }
    }
}
