/*
 * Shows a paged list of recognitions through a RecognitionsListViewModel built from the result
 * passed to the constructor. The view model's GiveRecognitionTapped event is routed to
 * GiveRecognition, which checks the general session and then the recognition session before
 * opening the give-recognition page modally. Each time the page appears it records the access
 * time, clears any stale selection, and reloads from offset zero when
 * Util.Instance.RefreshRecognitionList is set. The filter picker maps its index to a filter text
 * and reloads, and scrolling to the last visible item asks the view model for more data.
 */
namespace BrideLor
{
    using System;
    using System.Collections.Generic;
    using FormsToolkit;
    using BrideLor.Models.Recognition;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecognitionsListView : ContentPage, ITapLock
    {
        private RecognitionsListViewModel _vm;
        private readonly IToast _toastInterface;

        public RecognitionsListView(RecognitionPaginatedResult<RecognitionModel> recognitions)
        {
            InitializeComponent();
            // The same instance serves both the XAML bindings and the code-behind handlers, so a
            // change made here shows up in the bound UI.
            BindingContext = _vm = new RecognitionsListViewModel(recognitions);
            _toastInterface = DependencyService.Get<IToast>();
            _vm.GiveRecognitionTapped += GiveRecognition;
            LoadUI();
        }

        public TapLockVars TapLockVars { get; set; }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The access time is stored in UTC on every appearance, not only the first one.
            Settings.LastRecognitionsAccess = DateTime.UtcNow;
            if (lvRecognitions != null && lvRecognitions.SelectedItem != null)
            {
                // Clearing the property drops the row selected before navigating away, so it is
                // not still shown as selected on return.
                lvRecognitions.ClearValue(ListView.SelectedItemProperty);
            }
            if (Util.Instance.RefreshRecognitionList)
            {
                _toastInterface.ShowToast(ResourceHandler.GetControlValue("RecognitionPosted"),true,true);
                // Before reloading, the empty-state text shows a loading message and NEW_OFFSET is
                // reset to zero so loading starts from the first page.
                _vm.NoRecognitionsOfType = ResourceHandler.GetPropertyValue("LoadingRecognitions");
                _vm.HasNoRecognitionsOfType = true;
                _vm.NEW_OFFSET = 0;
                _vm.LoadData();
            }
        }

        private void LoadUI()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                vwRecognitionsList.Title = ToolbarTitleValue.GetNewPageTitle(this.StyleId, this.BindingContext);
            }
            // This default matches picker index 0, which FilterChanged also maps to "Everybody".
            _vm.FilterText = "Everybody";
            pkrFilter.SelectedIndex = 0;
            NavigationPage.SetHasBackButton(this, false);
            HtmlWebViewSource source = new HtmlWebViewSource();
            source.BaseUrl = DependencyService.Get<IBaseUrl>().Get();
            // The relative image source resolves against the BaseUrl supplied by the platform's
            // IBaseUrl service.
            source.Html = "<html><head><img src='zallaria_confetti.gif' /></html>";
            webView.Source = (WebViewSource)source;
        }

        private async void GiveRecognition(object sender = null, EventArgs args = null)
        {
            try
            {
                // The recognition session is awaited only when the general session check passes.
                var giveRecognition = Util.Instance.HasValidSession(false);
                if(giveRecognition)
                {
                    giveRecognition = await Util.Instance.HasValidRecognitionSession();
                }
                
                // The tap lock is requested only after both session checks succeed, so a failed
                // check never takes the lock.
                if (giveRecognition && this.AcquireTapLock())
                {
                    await Navigation.PushModalAsync(new GiveARecognitionView(Util.Instance.RecognitionUserProfile.Id));
                }
            }
            catch (AppNetworkError ane)
            {
                Logger.ReportException(ane);
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
            }
            catch (Exception error)
            {
                Logger.ReportException(error);
                AlertsHelper.DisplayAlertWithDictionaryData("AlertTitle", "RecognitonViewLoadError", "AlertOk");
            }
        }

        private void UnselectItem(object sender, EventArgs e)
        {
            ListView list = (ListView)sender;
            list.SelectedItem = null;
        }

        /// <summary>
        /// ItemAppearing handler for lazy loading. With 20 items shown, NEW_OFFSET 20 and OFFSET 0,
        /// the last item appearing calls LoadOnDemandData. Once OFFSET reaches NEW_OFFSET, or
        /// NEW_OFFSET is zero, no further call is made.
        /// </summary>
        private void ScrollList(object sender, ItemVisibilityEventArgs e)
        {
            if (this.lvRecognitions.ItemsSource is IList<RecognitionModel> itemsSource
                && e.Item == itemsSource[itemsSource.Count - 1]
                && _vm.NEW_OFFSET != 0
                && _vm.OFFSET < _vm.NEW_OFFSET)
            {
                _vm.LoadOnDemandData();
            }
        }

        private void ChangeFilterPickerFocus(object sender, EventArgs e)
        {
            if (!Util.Instance.HasValidSession(false))
                return;
            // The work runs on the main thread, and unfocusing first makes Focus open the picker
            // even when it already has focus.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (this.pkrFilter.IsFocused)
                {
                    this.pkrFilter.Unfocus();
                }
                this.pkrFilter.Focus();
            });
        }

        private async void FilterChanged(object sender, EventArgs e)
        {
            var validSession = Util.Instance.HasValidSession(false);
            if (validSession)
            {
                validSession = await Util.Instance.HasValidRecognitionSession();
            }
            if (validSession)
            {
                var picker = (Picker)sender;
                int selectedIndex = picker.SelectedIndex;
                // The flag stays false unless a real index is handled below.
                _vm.FilterChanged = false;

                // An index of -1 means nothing is selected, so nothing is reloaded.
                if (selectedIndex != -1)
                {
                    string filterText = "Everybody";
                    // Index 0, and any index other than 1 or 2, keeps "Everybody".
                    switch (selectedIndex)
                    {
                        case 1:
                            filterText = "Me";
                            break;
                        case 2:
                            filterText = "My Departments";
                            break;
                    }

                    _vm.NoRecognitionsOfType = ResourceHandler.GetPropertyValue("LoadingRecognitions");
                    _vm.HasNoRecognitionsOfType = true;
                    _vm.FilterChanged = true;

                    _vm.FilterText = filterText;

                    if(Util.Instance.ChangeRecognitionFilterToReceived)
                    {
                        // Setting SelectedIndex here raises SelectedIndexChanged, so this handler
                        // runs again with index 1.
                        picker.SelectedIndex = 1;
                        // FilterText is set here as well, so this run loads with "Me" to match the
                        // picker.
                        _vm.FilterText = "Me";
                    }
                    _vm.NEW_OFFSET = 0;

                    // When no badges are loaded yet, LoadBadges is called instead of LoadData.
                    if (_vm.Badges != null)
                    {

                        _vm.LoadData();
                    }
                    else
                    {

                        _vm.LoadBadges();
                    }
                }
            }
        }

        /// <summary>
        /// A platform service, resolved through DependencyService in LoadUI, that supplies the base
        /// URL for the local HTML content.
        /// </summary>
        public interface IBaseUrl
        {
            string Get();
        }
    }
}
