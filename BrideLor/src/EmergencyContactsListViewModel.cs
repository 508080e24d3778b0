/*
 * Loads the employee's emergency contacts from the profile service and exposes them to the page
 * along with a derived count, emptiness flag and list height. Loading starts on the main thread
 * right after construction, again on RetryCommand, and whenever an EmergencyContactsUpdated
 * message arrives from the details view model. A successful load also stores the tenant and person
 * ids the details page needs for deletion; a failed load switches the refresh object into its
 * retry state. Taps and the add command only raise NavigateToContactDetails, and opening the page
 * is left to the subscriber.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BrideLor;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Zallaria.Mobile.PortalQueries.Models.Employees.EmergencyContacts
{
    /// <summary>
    /// The signed-in employee's emergency contacts (GetEmergencyContacts). A tap raises
    /// NavigateToContactDetails; "new contact" raises it with an empty contact.
    /// </summary>
    public class EmergencyContactsListViewModel : ViewModelBase
    {
        /// <summary>
        /// The fixed height of one row. ListHeight multiplies it by the count, so 3 contacts give
        /// 168.
        /// </summary>
        private const double RowHeight = 56;

        private List<EmergencyContactModel> _contacts = new List<EmergencyContactModel>();
        private bool _hasDataLoaded;
        private bool _isRefreshingList;

        public EventHandler<EmergencyContactModel> NavigateToContactDetails { get; set; }

        public RefreshObject RefreshObj { get; } = new RefreshObject();

        public string TenantId { get; private set; }

        public string PersonId { get; private set; }

        public List<EmergencyContactModel> Contacts
        {
            get => _contacts;
            private set
            {
                // A null list from the response becomes an empty one, so the derived properties
                // never see null. Each derived property is raised here because none of them has
                // its own setter.
                _contacts = value ?? new List<EmergencyContactModel>();
                OnPropertyChanged();
                OnPropertyChanged(nameof(ContactCount));
                OnPropertyChanged(nameof(HasContacts));
                OnPropertyChanged(nameof(ListHeight));
            }
        }

        public int ContactCount => Contacts.Count;

        public bool HasContacts => Contacts.Any();

        public double ListHeight => Contacts.Count * RowHeight;

        public bool HasDataLoaded
        {
            get => _hasDataLoaded;
            private set
            {
                _hasDataLoaded = value;
                OnPropertyChanged();
            }
        }

        public bool IsRefreshingList
        {
            get => _isRefreshingList;
            private set
            {
                _isRefreshingList = value;
                OnPropertyChanged();
            }
        }

        public ICommand ContactTappedCommand { get; }

        public ICommand AddNewContactCommand { get; }

        public ICommand RetryCommand { get; }

        public EmergencyContactsListViewModel()
        {
            ContactTappedCommand = new Command<EmergencyContactModel>(contact => NavigateToContactDetails?.Invoke(this, contact));
            AddNewContactCommand = new Command(() => NavigateToContactDetails?.Invoke(this, new EmergencyContactModel()));
            RetryCommand = new Command(async () => await LoadData());
            // The details view model sends this message with the string "EmergencyContacts" as
            // sender. That matches the string sender type used here.
            MessagingCenter.Subscribe<string>(this, "EmergencyContactsUpdated", async sender => await LoadData());
            Device.BeginInvokeOnMainThread(async () => await LoadData());
        }

        public async Task LoadData()
        {
            // Resets the refresh object to its loading state: no retry prompt, and the no-records
            // text shown until data arrives.
            RefreshObj.ErrorText = ResourceHandler.GetControlValue("EmergencyContactListRefreshError");
            RefreshObj.DataRefresh = false;
            RefreshObj.IsNoRecordsTextVisible = true;
            IsRefreshingList = true;

            try
            {
                var client = Util.Instance.SelectedClient;
                var response = await ServiceFactory.CreateEmployeeProfileService()
                    .GetEmergencyContacts(client.ClientId.ToString(), client.EmployeeUid.ToString());
                response.EnsureSuccessStatusCode();
                var data = JsonConvert.DeserializeObject<EmergencyContactsResponse>(await response.Content.ReadAsStringAsync());
                TenantId = data?.TenantId;
                PersonId = data?.PersonId;
                Contacts = data?.Contacts;
                // The no-records text is hidden after success even when the list is empty.
                // Emptiness is then reported by HasContacts.
                RefreshObj.IsNoRecordsTextVisible = false;
                HasDataLoaded = true;
            }
            catch (AppNetworkError exc)
            {
                Logger.ReportException(exc);
                BrideLorMainApp.DisplayNetworkError();
                ShowRetry();
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
                ShowRetry();
            }
            finally
            {
                IsRefreshingList = false;
            }
        }

        /// <summary>
        /// Shared by both failure paths: marks the data as not loaded and turns on the retry
        /// prompt.
        /// </summary>
        private void ShowRetry()
        {
            HasDataLoaded = false;
            RefreshObj.IsNoRecordsTextVisible = false;
            RefreshObj.DataRefresh = true;
        }

        /// <summary>
        /// The body of GetEmergencyContacts: the person the contacts belong to and the contacts.
        /// </summary>
        private class EmergencyContactsResponse
        {
            [JsonProperty("tenantId")]
            public string TenantId { get; set; }

            [JsonProperty("personId")]
            public string PersonId { get; set; }

            [JsonProperty("contacts")]
            public List<EmergencyContactModel> Contacts { get; set; }
        }
    }
}
