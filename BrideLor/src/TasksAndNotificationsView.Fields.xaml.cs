/*
 * Declares fields for the named elements of TasksAndNotificationsView: a header tab and label each
 * for tasks and notifications, and for each list a container, a FeatureRefreshView, a retry label
 * and a ListView.
 */
using Xamarin.Forms;

namespace BrideLor
{
    public partial class TasksAndNotificationsView
    {
        private TasksAndNotificationsView vwTasksAndNotifications;
        private StackLayout TasksTab;
        private Label TasksLabel;
        private StackLayout NotificationsTab;
        private Label NotificationsLabel;
        private StackLayout Tasks;
        private FeatureRefreshView TasksRefreshView;
        private Label lblTasksRetryMessage;
        private ListView lvTasks;
        private StackLayout Notifications;
        private FeatureRefreshView NotificationsRefreshView;
        private Label lblNotificationsRetryMessage;
        private ListView lvNotifications;
    }
}
