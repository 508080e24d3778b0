/*
 * Shows the clients the user can work under, marks the current one, and switches the session to a
 * newly picked client. The constructor fills the list and hooks the cancel button, and choosing an
 * item runs SelectClient. SelectClient calls ExchangeClientToken, which trades the stored refresh
 * token for a token scoped to that client and rewrites the shared credentials and session fields
 * on Util.Instance. On success SelectClient then clears client-specific cached data, rebuilds
 * image loading and reloads the main page; failures are logged and shown as an alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using FormsToolkit;
using Newtonsoft.Json;
using BrideLor.APIs;
using BrideLor.Authentication;
using BrideLor.Helpers;
using BrideLor.Services.Factory;
using Splat;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClientSelectionView : ContentPage
    {
        private List<ActiveClient> _clientList;
        private DataTemplate _clientListViewCell;
        private readonly IToast _toastInterface;
        private readonly IActivityIndicator _activityIndicator;

        /// <summary>
        /// Guards the block in ExchangeClientToken that replaces credentials and session fields, so
        /// those assignments run as one unit against other code holding this same per-page lock.
        /// </summary>
        private Object lockobj = new object();

        public ClientSelectionView()
        {
            try
            {
                // Fetched before InitializeComponent and may be null, which is why every use below
                // goes through the null-conditional operator.
                _activityIndicator = DependencyService.Get<IActivityIndicator>();
                InitializeComponent();
                _toastInterface = DependencyService.Get<IToast>();
                // Must follow InitializeComponent, because it reads the ClientListview control
                // that the XAML creates.
                LoadClientListview();
                ModalHeader.CancelClicked += ClosePage;
            }
            catch (Exception e)
            {
                // Setup failures are only logged, so the page can still open with an empty list or
                // without the cancel handler.
                Logger.ReportException(e);
            }
        }

        /// <summary>
        /// The default arguments let this be called directly as well as serving as the
        /// CancelClicked handler; it dismisses through the back-button path.
        /// </summary>
        public void ClosePage(object sender = null, EventArgs args = null)
        {
            OnBackButtonPressed();
        }

        private void LoadClientListview()
        {
            _clientList = Util.Instance.ActiveClients;
            _clientListViewCell = new DataTemplate(typeof(ClientSelectionItem));
            ClientListview.ItemsSource = _clientList;
            ClientListview.ItemTemplate = _clientListViewCell;

            // Finds the current client by ClientId rather than by reference; if none matches,
            // SelectedItem is set to null and nothing is preselected.
            var selectedClient = _clientList.FirstOrDefault(c => c.ClientId == Util.Instance.SelectedClient.ClientId);
            if (selectedClient != null && Device.RuntimePlatform == "Android")
            {
                selectedClient.BackgroundColor = AppConstants.ColorGray6;
            }

            ClientListview.SelectedItem = selectedClient;
            // Subscribing only after SelectedItem is set keeps the initial preselection from
            // starting a client switch.
            ClientListview.ItemSelected += SelectClient;
        }

        private async void SelectClient(object sender, SelectedItemChangedEventArgs args)
        {
            var selectedItem = (ActiveClient)args.SelectedItem;
            var currentClient = Util.Instance.SelectedClient;
            // Deselection and re-picking the current client both return early, so no token
            // exchange is made.
            if (selectedItem == null)
                return;

            if (currentClient != null && currentClient.ClientId == selectedItem.ClientId)
                return;

            try
            {
                _activityIndicator?.ShowActivityIndicator();

                var clientSwitchResult = await ExchangeClientToken(selectedItem);

                if (clientSwitchResult)
                {
                    // Drops cached time-off and punch data from the previous client; the last
                    // punch time is reset to DateTime.MinValue.
                    Util.Instance.NewTimeOffRequests = null;
                    Util.Instance.RemovedTimeOffRequests = null;
                    Util.Instance.LastPunch = null;
                    Util.Instance.LastPunchOnHome = null;
                    Util.Instance.LastPunchCreatedTimeOnDevice = DateTime.MinValue;

                    // Reset Chat Helper
                    Util.Instance.ResetChatData();

                    // Depends on ExchangeClientToken having already stored the new AuthResult,
                    // because the image client is built from its PictureKey.
                    FFImageLoading.ImageService.Instance.Initialize(new FFImageLoading.Config.Configuration { HttpClient = BrideLor.Authentication.ZallariaApiHttpClient.CreateAuthenticatedClientForProfileImage(Util.Instance.AuthResult.PictureKey) });

                    //Save the Client Id to local setting
                    LoginViewModel.SaveLastUsedClientIdData();

                    // The success toast and hiding the indicator wait until the main page has been
                    // reloaded.
                    await NavigationHelper.LoadMainPage(null, false);

                    _toastInterface.ShowToast(ResourceHandler.GetControlValue("toastClientChanged"), true, true);
                    _activityIndicator?.HideActivityIndicator();
                    return;
                }

                // Reached when the exchange returned false, for example on a non-OK status or a
                // logged exception.
                _activityIndicator?.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("AlertTitle", "unableToSwitchClient", "AlertOk");
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                _activityIndicator?.HideActivityIndicator();
                AlertsHelper.DisplayExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Returns true only when the server answers 200 and the session state has been replaced.
        /// Non-OK statuses, Refit API errors and any other exception are logged and give false.
        /// </summary>
        private async Task<bool> ExchangeClientToken(ActiveClient selectedclient)
        {
            var authorizationV1Service = ServiceFactory.CreateAuthorizationService(Locator.Current.GetService<HttpClient>());
            var authResult = Util.Instance.AuthResult;
            bool clientchange = false;

            // A null EmployeeUid is sent as its default value; the exchange uses the refresh token
            // from the current AuthResult.
            var exchangeToken = new ExchangeTokenRequestModel(selectedclient.ClientId, selectedclient.EmployeeUid.GetValueOrDefault(), authResult.Access_Token.RefreshToken);
            try
            {
                var result = await authorizationV1Service.ExchangeAuthToken(exchangeToken);
                if (result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var content = await result.Content.ReadAsStringAsync();
                    var auth = JsonConvert.DeserializeObject<AuthResult>(content);

                    Settings.LastUsedClientId = auth.CurrentClientId;

                    // Expires is parsed with Convert.ToDateTime under the current culture and
                    // wrapped in a DateTimeOffset for the new credentials.
                    var accessTokenExpirationDate = new DateTimeOffset(Convert.ToDateTime(auth.Access_Token.Expires));
                    var newCreds = new AccessCredentials(auth.Access_Token.AccessToken, auth.Access_Token.RefreshToken, accessTokenExpirationDate);

                    // Awaited before the lock because C# does not allow await inside a lock body.
                    await NavigationHelper.ActiveClientPermissions(auth);

                    lock (lockobj)
                    {
                        var accessCredsMaintainer = Locator.Current.GetService<AccessCredentialsMaintainer>();
                        accessCredsMaintainer.UpdateCredentials(newCreds);
                        Util.Instance.AuthResult = auth;
                        ResourceHandler.StoreKeyValuePair("RefreshTokenForFP", Util.Instance?.AuthResult?.Access_Token?.RefreshToken);
                        Util.Instance.ValidSession = true;
                        Util.Instance.UserInfo = auth.UserInfo;
                        // Permissions come from the first ClientPrivileges entry only.
                        Util.Instance.AccessPermissions = auth.ClientPrivileges[0].AuthorizedAccess;
                        Util.Instance.ActiveClients = auth.ActiveClients.ToList();
                        // Picks the active client whose ClientId equals CurrentClientId, or null
                        // if none does.
                        Util.Instance.SelectedClient = auth.ActiveClients.Where(c => c.ClientId == auth.CurrentClientId).FirstOrDefault();
                    }
                    clientchange = true;
                }
                return clientchange;
            }
            catch (Refit.ApiException apiCallEx)
            {
                Logger.ReportException(apiCallEx);
                return clientchange;
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                return clientchange;
            }
            finally
            {
                // Runs on every path, so the event is tracked for failed switches too.
                Logger.TrackEvent("User Switched Client");
            }
        }
    }
}
