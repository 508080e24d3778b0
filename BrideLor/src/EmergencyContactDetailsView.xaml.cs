/*
 * Binds the page to its view model and pops the modal page on two signals: the view model's
 * DataUpdated, or the header's cancel.
 */
using System;
using Xamarin.Forms;
using Zallaria.Mobile.PortalQueries.Models.Employees.EmergencyContacts;

namespace BrideLor
{
    /// <summary>
    /// One emergency contact, opened modally from the list; closes after a save or delete.
    /// </summary>
    public partial class EmergencyContactDetailsView : ContentPage
    {
        public EmergencyContactDetailsView(EmergencyContactDetailsViewModel viewModel)
        {
            // DataUpdated is raised after an awaited service call, so the pop is marshalled to the
            // main thread.
            viewModel.DataUpdated += (sender, e) => Device.BeginInvokeOnMainThread(() => ClosePage());
            BindingContext = viewModel;
            InitializeComponent();
            ModalHeader.CancelClicked += ClosePage;
            DependencyService.Get<IActivityIndicator>()?.HideActivityIndicator();
        }

        public async void ClosePage(object sender = null, EventArgs args = null)
        {
            // When no modal page is open, the close request does nothing.
            if (Navigation.ModalStack.Count > 0)
            {
                await Navigation.PopModalAsync(true);
            }
        }
    }
}
