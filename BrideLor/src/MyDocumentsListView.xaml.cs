/*
 * Shows a list of documents and opens a PDF in a detail page when the user selects one. The
 * constructor builds a view model from the list, sets it as the binding context and subscribes to
 * its selection event. The handler alerts on non-PDF files; otherwise it checks the tap lock,
 * network and session before pushing the page without animation.
 */
namespace BrideLor
{
    using System;
    using System.Collections.Generic;
    using Xamarin.Forms;
    
    
    public partial class MyDocumentsListView : global::Xamarin.Forms.ContentPage, ITapLock
    {
        
        TapLockVars ITapLock.TapLockVars { get; set; }
        
        public MyDocumentsListView(List<Document> documents)
        {
            this.InitializeComponent();
            var viewModel = new MyDocumentsListViewModel(documents);
            this.BindingContext = viewModel;
            viewModel.NavigateToDocumentDetails += this.NavigateToDetails;
            // Runs after BindingContext is set because the iOS title is computed from it.
            this.LoadUIControls();
        }

        async void NavigateToDetails(object sender, Document selectedDocument) 
        {
            if (selectedDocument == null)
                return;

            // Case-insensitive, so "Plan.PDF" opens while "Plan.docx" shows the alert.
            if (!selectedDocument.FileName.EndsWith(".pdf", StringComparison.CurrentCultureIgnoreCase))
            {
                await this.DisplayAlert(ResourceHandler.GetPropertyValue("CannotDisplayDocumentTitle"), ResourceHandler.GetPropertyValue("CannotDisplayDocumentMessage"), ResourceHandler.GetPropertyValue("OK"));
            }
            else
            {
                // When the lock is not granted, the tap is dropped.
                if (!((ITapLock)this).AcquireTapLock())
                    return;

                if (selectedDocument == null) 
                    return;

                if (!BrideLorMainApp.IsNetworkReachable)
                {
                    BrideLorMainApp.DisplayNetworkError();
                    return;
                }

                // Passes false and returns silently when the session is invalid.
                if (!Util.Instance.HasValidSession(false))
                    return;
                
                Logger.TrackEvent("User Accessed Document Details");
                await this.Navigation.PushAsync(new DocumentView(selectedDocument), false);
            }
        }


        private void LoadUIControls()
        {
            // Only iOS sets the page title here.
            if (Device.RuntimePlatform == "iOS") 
                this.FindByName<ContentPage>("vwMyDocumentsList").Title = ToolbarTitleValue.GetNewPageTitle(this.StyleId, this.BindingContext);

            NavigationPage.SetHasBackButton(this, false);
        }
    }
}
