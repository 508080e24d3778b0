/*
 * Builds a tasks-and-notifications view model from optional task and notification lists and
 * exposes it through a read-only property, which stays null until the initializer has run.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BrideLor
{
    public class TaskAndNotificationsContext
    {
        private TasksAndNotificationsViewModel _taskAndNotificationsViewModel;

        public TasksAndNotificationsViewModel TaskAndNotificationsViewModel
        {
            get { return _taskAndNotificationsViewModel; }
        }

        /// <summary>
        /// Each call replaces any earlier view model, and null lists pass straight to the
        /// constructor. No step is awaited, so the returned task is already complete.
        /// </summary>
        public async Task InitializeTaskAndNotificationsContext(List<EmployeeTask> employeeTasks = null,
            List<EmployeeNotification> employeeNotifications = null,
            bool isNotificationsShowing = false)
        {
            _taskAndNotificationsViewModel = new TasksAndNotificationsViewModel(employeeTasks, employeeNotifications);
        }
    }
}
