namespace BrideLor
{
    public partial class TasksAndNotificationsView
    {
        /// <summary>
        /// One task row of lvTasks: the cell built by TaskCellTemplate.
        /// </summary>
        private sealed class TasksItemTemplate
        {
            internal object[] parentValues;
            internal TasksAndNotificationsView root;

            internal object LoadDataTemplate()
            {
                return new TaskCellTemplate().LoadDataTemplate();
            }
        }

        /// <summary>
        /// One notification row of lvNotifications: the cell built by NotificationCellTemplate.
        /// </summary>
        private sealed class NotificationsItemTemplate
        {
            internal object[] parentValues;
            internal TasksAndNotificationsView root;

            internal object LoadDataTemplate()
            {
                return new NotificationCellTemplate { parentValues = parentValues, root = root }.LoadDataTemplate();
            }
        }
    }
}
