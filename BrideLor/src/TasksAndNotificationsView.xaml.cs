/*
 * Code-behind for a page with two list views, tasks and notifications, both bound to the view
 * model passed to the constructor. Tapping a task pushes a detail page chosen by its template
 * type, and tapping a notification pushes a notification detail page. While the page is visible it
 * listens for an "AppResumed" message. It also checks for a message tag left in Util.Instance, and
 * either one can start a refresh of whichever list the tag selects. When a list shows its last
 * item, the page asks the view model for the next page of items.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BrideLor.Helpers;
using BrideLor.Models;
using BrideLor.ViewModels.TasksAndNotifications;
using Plugin.Connectivity;
using Plugin.Settings;
using Refit;
using Telerik.XamarinForms.ConversationalUI;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TasksAndNotificationsView : ContentPage
    {
        #region Fields
        /// <summary>
        /// Set once in the constructor and also used as BindingContext; the scroll handlers and
        /// RefreshList read and change it.
        /// </summary>
        TasksAndNotificationsViewModel _viewModel;
        #endregion

        #region Constructors
        public TasksAndNotificationsView(TasksAndNotificationsViewModel tasksAndNotificationsViewModel)
        {
            InitializeComponent();
            _viewModel = tasksAndNotificationsViewModel;
            // BindingContext must be set before LoadUIControls, because the iOS title is computed
            // from it.
            BindingContext = _viewModel;

            LoadUIControls();
        }
        #endregion

        #region Methods
        private void LoadUIControls()
        {
            // Only iOS replaces the page title with one built from StyleId and the binding
            // context; other platforms keep the title they already have.
            if (Device.RuntimePlatform == "iOS")
            {
                this.FindByName<ContentPage>("vwTasksAndNotifications").Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
            }

            // Both retry labels read the same resource key, so they always show the same text.
            lblTasksRetryMessage.Text = ResourceHandler.GetControlValue("lblRetry");
            lblNotificationsRetryMessage.Text = ResourceHandler.GetControlValue("lblRetry");
            TasksLabel.Text = ResourceHandler.GetControlValue("TasksLabel");
            NotificationsLabel.Text = ResourceHandler.GetControlValue("NotificationsLabel");
        }

        /// <summary>
        /// Navigates to details of task
        /// </summary>
        /// <param name="sender">selected task</param>
        /// <param name="e">event args</param>
        public async void ShowTaskDetails(object sender, ItemTappedEventArgs e)
        {
            await NavigateToTaskBucket(e);
        }

        /// <summary>
        /// Navigates to the task bucket view
        /// </summary>
        /// <param name="e">Item</param>
        /// <returns></returns>
        private async Task NavigateToTaskBucket(ItemTappedEventArgs e)
        {
            // If the tapped item is not an EmployeeTask, task and templateType are null, the
            // logged type is empty, and the switch falls to default.
            var task = e.Item as EmployeeTask;
            var templateType = task?.TemplateType;
            Logger.TrackEvent($"User Viewed Task Type - {task?.TaskType}");

            switch (templateType)
            {
                case TaskTemplateType.NoDetails:
                    // All pushes pass false, so none are animated; NoDetails wraps the task in a
                    // view model, while the other pages take the task directly.
                    await Navigation.PushAsync(new NoDetailsView(new NoDetailsViewModel(task)), false);
                    break;
                case TaskTemplateType.Feedback:
                    await Navigation.PushAsync(new FeedbackRequestView(task), false);
                    break;
                case TaskTemplateType.GotoWeb:
                    await Navigation.PushAsync(new GoToWebView(task), false);
                    break;
                case TaskTemplateType.Workflow:
                    await Navigation.PushAsync(new WorkflowView(task), false);
                    break;
                case TaskTemplateType.Acknowledge:
                    await Navigation.PushAsync(new AcknowledgeOrSignView(task), false);
                    break;
                default:
                    // Template types not listed above are only written to the console, and the
                    // user stays on this page.
                    Console.WriteLine("[ZallariaApp]\t Cannot handle: " + task?.TaskType + " yet");
                    break;
            }
        }
        /// <summary>
        /// Navigates to details of notification
        /// </summary>
        /// <param name="sender">selected notification</param>
        /// <param name="e">event args</param>
        public async void ShowNotificationDetails(object sender, ItemTappedEventArgs e)
        {
            await NavigateToNotificationDetails(e);
        }

        /// <summary>
        /// Navigates to notification details
        /// </summary>
        /// <param name="e">Event Args</param>
        private async Task NavigateToNotificationDetails(ItemTappedEventArgs e)
        {
            // If the item is not an EmployeeNotification, null is passed on to the view model
            // unchanged.
            var notification = e.Item as EmployeeNotification;
            await Navigation.PushAsync(new NotificationDetailsView(new NotificationDetailsViewModel(notification)), false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A tag still pending in Util.Instance forces a refresh on appearing, treated as the
            // TasksAndNotifications feature.
            if (Util.Instance.MessageTag != null)
            {
                RefreshList(AppConstants.AppFeature.TasksAndNotifications);
            }

            // Clearing the selection removes the highlight left by the tap that opened a detail
            // page.
            if (lvTasks?.SelectedItem != null)
            {
                lvTasks.ClearValue(ListView.SelectedItemProperty);
            }
            if (lvNotifications?.SelectedItem != null)
            {
                lvNotifications.ClearValue(ListView.SelectedItemProperty);
            }

            // Subscribing here and unsubscribing in OnDisappearing means the handler runs only
            // while this page is shown; the sender must be a string.
            MessagingCenter.Subscribe<string, AppConstants.AppFeature>("Notification", "AppResumed", (sender, args) =>
            {
                RefreshList(args);
            });
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Unsubscribe<string, AppConstants.AppFeature>("Notification", "AppResumed");
        }

        /// <summary>
        /// Loads more items when the bottom item of the ListView appears
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ScrollTasksList(object sender, ItemVisibilityEventArgs e)
        {
            var tasksCollection = lvTasks.ItemsSource as IList<EmployeeTask>;
            // More items load only when the list holds at least one page and its last item
            // appears. With PageSize 20 and 20 items, item 20 appearing loads more, while a list
            // of 15 never asks.
            if (tasksCollection != null && tasksCollection.Count >= _viewModel.PageSize && e.Item == tasksCollection[tasksCollection.Count - 1])
            {
                _viewModel.PopulateTasksListItems();
            }
        }

        /// <summary>
        /// Loads more items when the bottom item of the ListView appears
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ScrollNotificationsList(object sender, ItemVisibilityEventArgs e)
        {
            var notificationsCollection = lvNotifications.ItemsSource as IList<EmployeeNotification>;
            if (notificationsCollection != null && notificationsCollection.Count >= _viewModel.PageSize && e.Item == notificationsCollection[notificationsCollection.Count - 1])
            {
                _viewModel.PopulateNotificationsListItems();
            }
        }

        private void RefreshList(AppConstants.AppFeature feature)
        {
            // Only the tag "Notification" selects the notifications list; any other tag, or null,
            // selects tasks.
            _viewModel.IsNotificationsShowing = Util.Instance.MessageTag == "Notification";

            // The tags are cleared so the next OnAppearing does not refresh again.
            Util.Instance.MessageTag = null;
            Util.Instance.MessageType = null;

            // For any other feature, the tags are cleared and the flag updated, but neither list
            // refreshes.
            if (feature == AppConstants.AppFeature.TasksAndNotifications)
            {
                if (_viewModel.IsNotificationsShowing)
                {
                    // BeginRefresh starts the list's pull-to-refresh, just as if the user had
                    // pulled it.
                    lvNotifications.BeginRefresh();
                }
                else
                {
                    lvTasks.BeginRefresh();
                }
            }

        }
        #endregion
    }
}
