/*
 * Shows an employee task through AcknowledgeOrSignViewModel and reacts to two of its events: one
 * opens the task's document in a DocumentView, the other returns to the previous page, shows a
 * success toast, logs an event and broadcasts a "RefreshTasks" message. The constructor builds the
 * view model, loads the XAML and subscribes both handlers. OnAppearing and OnDisappearing set and
 * clear the shared AppConstants.SubView flag while the page is displayed.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using BrideLor.ViewModels.TasksAndNotifications;

namespace BrideLor
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class AcknowledgeOrSignView : ContentPage, ITapLock
    {
        AcknowledgeOrSignViewModel _vm;
        readonly IToast _toastInterface; 

        public TapLockVars TapLockVars { get; set; }

        public AcknowledgeOrSignView(EmployeeTask task)
        {
            // The same instance is kept in _vm so that OpenDocument can read its _document field
            // later.
            BindingContext = _vm = new AcknowledgeOrSignViewModel(task);

            _toastInterface = DependencyService.Get<IToast>();

            InitializeComponent ();
            _vm.OpenDocument += OpenDocument;
            _vm.AcknowledgedOrSignedDocument += GoToTaskList;

            LoadUIControls();
        }

        void LoadUIControls()
        {          
            // Only iOS replaces the title here, using ToolbarTitleValue; other platforms leave the
            // title unchanged.
            if (Device.RuntimePlatform == "iOS")
            {
                vwAcknowledgeOrSign.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
            }
        }

        async void GoToTaskList(object sender, EventArgs e)
        {
            // The pop is awaited, so the toast, log and refresh message all follow the return to
            // the previous page.
            await Navigation.PopAsync(true);
            _toastInterface.ShowToast(ResourceHandler.GetControlValue("toastMarkCompletedSuccess"), true, true);
            Logger.TrackEvent("Tasks: Acknowledge or Signed Task Success");
            // The sender is a string, so subscribers must register with string as the sender type
            // to receive "RefreshTasks".
            MessagingCenter.Send("TaskDetailActions", "RefreshTasks");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            AppConstants.SubView = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            AppConstants.SubView = false;
        }

        public async void OnCancel(object sender, EventArgs e)
        {
            if (!this.AcquireTapLock())
            {
                return;
            }

            if (!Util.Instance.HasValidSession(false))
            {
                return;
            }

            await Navigation.PopAsync();
        }

        public async void OpenDocument(object sender, EventArgs e)
        {
            if (!this.AcquireTapLock())
            {
                return;
            }

            // The guards run in order: tap lock, then document present, then network, then
            // session.
            if (_vm._document == null)
            {
                return;
            }

            if (!BrideLorMainApp.IsNetworkReachable)
            {
                // Only the network failure reports anything from this method; the other early
                // returns do not.
                BrideLorMainApp.DisplayNetworkError();
                return;
            }
            
            if (!Util.Instance.HasValidSession(false))
            {
                return;
            }

            Logger.TrackEvent("User Accessed Document Details To Acknowledge Document");

            // Passing false pushes the DocumentView without animation.
            await Navigation.PushAsync(new DocumentView(_vm._document), false);
        } 
    }
}
