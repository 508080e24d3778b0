/*
 * Shows a downloaded document on a page. The constructor creates the view model, subscribes to its
 * DocumentLoaded event and starts the download. When that event fires, AddWebView replaces any
 * earlier viewer with a new CustomWebView pointed at the view model's LocalPath, and adds a share
 * button once. Sharing checks storage permission and asks the user with the app's own alert when
 * it is missing. It then opens the platform share intent with the same local path.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using BrideLor.Helpers;
using BrideLor.Interfaces;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

namespace BrideLor
{
    public partial class DocumentView : ContentPage
    {
        private DocumentViewViewModel _vm;
        private Document _document;

        public DocumentView(Document document)
        {
            InitializeComponent();
            _document = document;
            _vm = new DocumentViewViewModel(document);
            BindingContext = _vm;

            // On iOS the page title comes from ToolbarTitleValue using StyleId and the view model
            // just assigned as BindingContext, so this must follow the BindingContext assignment.
            if (Device.RuntimePlatform == Device.iOS)
            {
                vwDocument.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
            }

            // Subscribing before LoadDocument starts makes sure the handler is attached before the
            // download can finish and raise the event.
            _vm.DocumentLoaded += AddWebView;

            _vm.LoadDocument();
        }

        /// <summary>
        /// Hands the local file to the platform to open, then hides the placeholder text and marks
        /// the document loaded, the same end state AddWebView reaches.
        /// </summary>
        private void OpenDocument(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri(_vm.LocalPath));

            _vm.RefreshObj.IsNoRecordsTextVisible = false;
            _vm.IsDocumentLoaded = true;
        }

        /// <summary>
        /// Runs when the view model reports a non-empty LocalPath. The event is raised from inside
        /// Task.Run, so the view changes are posted to the main thread.
        /// </summary>
        private void AddWebView(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    CustomWebView customWebView = new CustomWebView
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Uri = _vm.LocalPath
                    };

                    // A retry raises DocumentLoaded again, so the share button is created only
                    // while the toolbar is still empty. This keeps a single item with a single
                    // Clicked handler.
                    if (ToolbarItems.ToList().Count == 0)
                    {
                        switch (Device.RuntimePlatform)
                        {
                            case Device.iOS:
                                this.ToolbarItems.Add(new ToolbarItem { Text = "btnShare", Icon = "ic_share_white_36.png" });
                                break;

                            case Device.Android:
                                this.ToolbarItems.Add(new ToolbarItem { Text = "btnShare", Icon = "ic_share_36.png" });
                                break;
                        }

                        this.ToolbarItems[0].Clicked += SharePdf;
                    }

                    // Removes any web view left from an earlier load before adding the new one, so
                    // repeated loads leave one viewer in slDocument. ToList takes a copy first, so
                    // removing items does not alter the collection being enumerated.
                    foreach (var oldWebView in slDocument.Children.OfType<CustomWebView>().ToList())
                    {
                        slDocument.Children.Remove(oldWebView);
                    }

                    slDocument.Children.Add(customWebView);
                    // Hides the placeholder text that LoadDocument showed when the load began.
                    _vm.RefreshObj.IsNoRecordsTextVisible = false;
                    _vm.IsDocumentLoaded = true;
                });
            }
            catch (Exception ex)
            {
                _vm.RefreshObj.IsNoDataFound = true;
                Logger.ReportException(ex);
            }
        }

        private WebView GetWebView()
        {
            var fileExtension = _document.FileName.Split('.').LastOrDefault();

            if (Device.RuntimePlatform == Device.iOS || fileExtension.Equals("pdf"))
            {
                return new CustomWebView
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Uri = _vm.LocalPath
                };
            }
            else if (fileExtension.Equals("jpg") || fileExtension.Equals("png"))
            {
                return new WebView
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Source = $"file:///{_vm.LocalPath}"
                };
            }

            return new WebView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // AppConstants.SubView stays true only while this page is on screen; OnDisappearing
            // clears it.
            AppConstants.SubView = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            AppConstants.SubView = false;
        }

        private async void SharePdf(object sender, EventArgs args)
        {
            try
            {
                // Check for permissions first
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);

                // DisplayAlert returns true for its accept button. Only then is the platform
                // permission request made through PermissionsHelper; choosing the decline button
                // leaves status unchanged.
                if (status != PermissionStatus.Granted)
                {
                    // If permissions are denied, then prompt the user with our own alert.
                    if (await DisplayAlert(
                        ResourceHandler.GetPropertyValue("SharePermsTitle"),
                        ResourceHandler.GetPropertyValue("SharePermsDesc"),
                        ResourceHandler.GetPropertyValue("AlertOk"),
                        ResourceHandler.GetPropertyValue("SharePermsDontAllow")))
                    {
                        // We display the first prompt from Android on selecting OK to the first prompt
                        status = await PermissionsHelper.CheckPermissions(Permission.Storage);
                    }
                }

                // Status is now either the original granted state or the result of the request.
                // Anything else, including a declined custom prompt, falls through to the offer to
                // open app settings.
                if (status == PermissionStatus.Granted)
                {
                    // Permissions were granted, proceed with the action
                    DependencyService.Get<IShareable>().OpenShareIntent(_vm.LocalPath);
                }
                else
                {
                    // Permissions were not granted so we can't proceed.
                    // The user just tapped cancel from the above alert, "Don't Allow" button which triggers the callback with false
                    // We can send appropriate message
                    if (await DisplayAlert(
                        "",
                        ResourceHandler.GetPropertyValue("SharePermsFinalDesc"),
                        ResourceHandler.GetPropertyValue("SharePermsFinalAppSettings"),
                        ResourceHandler.GetPropertyValue("lblCancel")))
                    {
                        // The user explicitly denied the permissions,
                        // he wants to go to settings.
                        CrossPermissions.Current.OpenAppSettings();
                    }
                }
            }
            catch (Exception ex)
            {
                // Nothing awaits this async void handler, so failures are logged here instead of
                // being passed on.
                Logger.ReportException(ex);
            }
        }
    }
}
