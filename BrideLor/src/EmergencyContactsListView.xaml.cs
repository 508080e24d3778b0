/*
 * Shows emergency contacts through an EmergencyContactsListViewModel used as binding context; when
 * the view model raises NavigateToContactDetails with a contact, the page opens that contact's
 * details page modally, passing along the view model's TenantId and PersonId.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Zallaria.Mobile.PortalQueries.Models.Employees.EmergencyContacts;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmergencyContactsListView : ContentPage, ITapLock
    {
        private readonly IActivityIndicator _activityIndicator;
        private EmergencyContactsListViewModel _vm;

        TapLockVars ITapLock.TapLockVars { get; set; }

        public EmergencyContactsListView()
        {
            InitializeComponent();

            _vm = new EmergencyContactsListViewModel();
            BindingContext = _vm;

            _vm.NavigateToContactDetails += NavigateToDetails;

            LoadUIControls();
            _activityIndicator = DependencyService.Get<IActivityIndicator>(DependencyFetchTarget.GlobalInstance);
        }

        private void LoadUIControls()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                // Only on iOS; the title is built from StyleId and BindingContext, so this must
                // run after BindingContext is set.
                vwEmergencyContactsList.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
            }
        }

        async void NavigateToDetails(object sender, EmergencyContactModel selectedContact)
        {
            if (!Util.Instance.HasValidSession()) return;

            // The session check comes first, so an invalid session returns without taking the tap
            // lock; a failed lock means a tap is already being handled, which stops a second
            // details page being pushed.
            if (!this.AcquireTapLock()) return;

            _activityIndicator.ShowActivityIndicator();
            // The handler is async void because it is an event handler.
            await Navigation.PushModalAsync(new EmergencyContactDetailsView(new EmergencyContactDetailsViewModel(selectedContact, _vm.TenantId, _vm.PersonId)));
        }
    }
}
