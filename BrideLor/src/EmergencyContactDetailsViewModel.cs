/*
 * Backs the contact details page. Save validates both names and then adds or updates the contact
 * through the employee profile service, addressing the employee through the selected client.
 * Delete removes the contact using the tenant and person ids the list received. Both pass their
 * service call to Run, which sets a busy flag, reports success by broadcasting
 * EmergencyContactsUpdated and raising DataUpdated, and shows an alert on failure. The busy flag
 * makes a second tap do nothing while a call is in flight.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using BrideLor;
using BrideLor.Services.Factory;
using BrideLor.Validations;
using BrideLor.ViewModels;
using Xamarin.Forms;

namespace Zallaria.Mobile.PortalQueries.Models.Employees.EmergencyContacts
{
    /// <summary>
    /// One emergency contact to add (Id empty), change or delete. A completed save or delete
    /// raises DataUpdated and tells the list to reload.
    /// </summary>
    public class EmergencyContactDetailsViewModel : ViewModelBase
    {
        private readonly string _tenantId;
        private readonly string _personId;
        /// <summary>
        /// True only while Run is awaiting a call; the finally block clears it even on failure.
        /// </summary>
        private bool _isSaving;

        public EmergencyContactModel Contact { get; }

        /// <summary>
        /// A contact with an empty Guid has never been saved, which sends Save to
        /// AddEmergencyContact instead of UpdateEmergencyContacts.
        /// </summary>
        public bool IsNewContact => Contact.Id == Guid.Empty;

        public bool CanEdit => Util.Instance.AccessPermissions?.HasEmployeeEmergencyContactEdit == true;

        public bool CanDelete => CanEdit && !IsNewContact;

        /// <summary>The required names, checked on save; the page shows each one's message under its field.</summary>
        public ValidatableObject<string> FirstName { get; } = new ValidatableObject<string>();

        public ValidatableObject<string> LastName { get; } = new ValidatableObject<string>();

        public ICommand SaveCommand { get; }

        public ICommand DeleteCommand { get; }

        public EventHandler DataUpdated { get; set; }

        public EmergencyContactDetailsViewModel(EmergencyContactModel contact, string tenantId, string personId)
        {
            Contact = contact ?? new EmergencyContactModel();
            _tenantId = tenantId;
            _personId = personId;
            // Save needs edit permission. Delete also needs a saved contact, so a new contact
            // cannot be deleted.
            SaveCommand = new Command(async () => await Save(), () => CanEdit);
            DeleteCommand = new Command(async () => await Delete(), () => CanDelete);
            FirstName.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = ResourceHandler.GetPropertyValue("lblFirstNameRequired") });
            LastName.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = ResourceHandler.GetPropertyValue("lblLastNameRequired") });
        }

        private async Task Save()
        {
            // Both names are checked before combining the results, so each field shows its own message.
            FirstName.Value = Contact.FirstName;
            LastName.Value = Contact.LastName;
            var isValidFirstName = FirstName.Validate();
            var isValidLastName = LastName.Validate();
            // Returning here skips Run, so invalid input raises neither DataUpdated nor the list
            // reload.
            if (_isSaving || !isValidFirstName || !isValidLastName)
            {
                return;
            }

            await Run(async () =>
            {
                var client = Util.Instance.SelectedClient;
                var service = ServiceFactory.CreateEmployeeProfileService();
                // When the client has no employee id, EmployeeUid ?? 0 sends 0.
                var response = IsNewContact
                    ? await service.AddEmergencyContact(client.ClientId, client.EmployeeUid ?? 0, Contact)
                    : await service.UpdateEmergencyContacts(client.ClientId, client.EmployeeUid ?? 0, Contact.Id, Contact);
                // A non-success status throws here, so Run reports the error instead of announcing
                // an update.
                response.EnsureSuccessStatusCode();
            });
        }

        private async Task Delete()
        {
            if (_isSaving)
            {
                return;
            }

            await Run(async () =>
            {
                var response = await ServiceFactory.CreateEmployeeProfileService()
                    .DeleteEmergencyContact(_tenantId, _personId, Contact.Id.ToString());
                response.EnsureSuccessStatusCode();
            });
        }

        private async Task Run(Func<Task> call)
        {
            _isSaving = true;
            try
            {
                await call();
                // The list view model subscribes to this message and reloads. The message goes out
                // before DataUpdated closes the page.
                MessagingCenter.Send("EmergencyContacts", "EmergencyContactsUpdated");
                DataUpdated?.Invoke(this, EventArgs.Empty);
            }
            catch (AppNetworkError exc)
            {
                Logger.ReportException(exc);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "LoadingError", "AlertOk", null);
            }
            finally
            {
                _isSaving = false;
            }
        }
    }
}
