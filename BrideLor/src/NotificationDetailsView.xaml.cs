/*
 * Shows one notification in a page, rendering its body as HTML in a web view and filling the
 * labels with localized text. The page sets the shared AppConstants.SubView flag while it is
 * visible.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BrideLor.ViewModels.TasksAndNotifications;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationDetailsView : ContentPage
    {
        #region Properties

        private NotificationDetailsViewModel _vm;

        #endregion

        #region Constructors

        public NotificationDetailsView(NotificationDetailsViewModel vm)
        {
            _vm = vm;
            BindingContext = _vm;

            InitializeComponent();

            if (Device.RuntimePlatform == "iOS") 
            {
                // Runs only on iOS, and must come after InitializeComponent because
                // vwNotificationDetails is created there.
                vwNotificationDetails.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
            }

            // Needs the named controls, so it is called after InitializeComponent.
            LoadData();
        }

        #endregion

        #region methods 

        private void LoadData()
        {
            SentBy.Text = ResourceHandler.GetControlValue("SentBy");
            SentOn.Text = ResourceHandler.GetControlValue("SentOn");

            var ctrl = _vm.SelectedNotification;
            // Prefers the detailed text; a null or empty MessageDetail falls back to the short
            // Message.
            var messageDetail = !string.IsNullOrEmpty(ctrl.MessageDetail) ? ctrl.MessageDetail : ctrl.Message;
            var src = new HtmlWebViewSource();
            src.Html = messageDetail;
            wvMessageDetails.Source = src;
        }

        #endregion

        #region life cycle methods

        protected override void OnAppearing()
        {
            base.OnAppearing();
            AppConstants.SubView = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Clears the flag set in OnAppearing.
            AppConstants.SubView = false;
        }

        #endregion
    }
}
