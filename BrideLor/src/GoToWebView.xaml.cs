/*
 * Xamarin.Forms page that shows one employee task: the constructor binds a new view model holding
 * the task, builds the XAML controls, then fills their label texts from resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BrideLor.ViewModels.TasksAndNotifications;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GoToWebView : ContentPage
    {
        private GoToWebViewModel _goToWebViewModel;

        public GoToWebView(EmployeeTask task)
        {
            BindingContext = _goToWebViewModel = new GoToWebViewModel();

            // The task is stored on the view model before InitializeComponent, so the XAML is
            // built against a context that already holds it.
            _goToWebViewModel.SelectedTask = task;

            InitializeComponent();

            // Must run after InitializeComponent, because the named controls it sets are only
            // created there.
            LoadUIControls();
        }

        private void LoadUIControls()
        {
            // The title is computed from StyleId and the binding context only when running on iOS.
            if (Device.RuntimePlatform == Device.iOS)
            {
                vwGoToWeb.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
            }

            InitiatedBy.Text = ResourceHandler.GetControlValue("InitiatedBy");
            InitiatedOn.Text = ResourceHandler.GetControlValue("InitiatedOn");
            DueDate.Text = ResourceHandler.GetControlValue("DueDate");
            VisitZallariaDotCom.Text = ResourceHandler.GetControlValue("VisitZallariaDotCom");
        }
    }
}
