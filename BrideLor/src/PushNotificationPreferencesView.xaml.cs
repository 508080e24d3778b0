/*
 * Builds a page bound to a new PushNotificationPreferencesViewModel; on iOS alone it also sets the
 * title from StyleId and that binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PushNotificationPreferencesView : ContentPage
    {
        private readonly PushNotificationPreferencesViewModel _vm;

        public PushNotificationPreferencesView()
        {
            InitializeComponent();

            // BindingContext must be assigned before LoadUIControls, because the iOS title lookup
            // reads it.
            BindingContext = _vm = new PushNotificationPreferencesViewModel();
            LoadUIControls();
        }

        private void LoadUIControls()
        {
            // Force title update on iOS
            if (Device.RuntimePlatform == Device.iOS)
            {
                vwPushNotificationPreferences.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
            }
        }
    }
}
