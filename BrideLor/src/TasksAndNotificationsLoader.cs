/*
 * Watches two separate streams, one of task lists and one of notification lists, and stores each
 * latest list on the shared Util.Instance. Once both stored lists are non-null, it pushes them
 * together to the home tile view model. An error from either stream loads the tile with two nulls.
 */
using System;
using System.Collections.Generic;

namespace BrideLor
{
    public class TasksAndNotificationsLoader : IObserver<List<EmployeeTask>>, IObserver<List<EmployeeNotification>>
    {
        private readonly HomeTileViewModel _tileViewModel;

        /// <summary>
        /// A null tile view model throws at construction, so every later callback can use it
        /// without a check.
        /// </summary>
        public TasksAndNotificationsLoader(HomeTileViewModel tileViewModel)
        {
            if (tileViewModel == null)
            {
                throw new ArgumentNullException("tileViewModel");
            }

            _tileViewModel = tileViewModel;
        }

        /// <summary>
        /// One body serves both observer interfaces, and completion of either stream leaves the
        /// tile as it was last loaded.
        /// </summary>
        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
            _tileViewModel.LoadTasksAndNotifications(null, null);
        }

        public void OnNext(List<EmployeeTask> value)
        {
            Util.Instance.EmployeeTasks = value;
            // For example, if tasks arrive first, they are stored and nothing loads. When
            // notifications arrive later, both lists are loaded, and each later list reloads using
            // the other stored list.
            if(Util.Instance.EmployeeTasks != null && Util.Instance.EmployeeNotifications != null)
            {
                _tileViewModel.LoadTasksAndNotifications(value, Util.Instance.EmployeeNotifications);
            }
        }

        public void OnNext(List<EmployeeNotification> value)
        {
            Util.Instance.EmployeeNotifications = value;
            if(Util.Instance.EmployeeTasks != null && Util.Instance.EmployeeNotifications != null)
            {
                _tileViewModel.LoadTasksAndNotifications(Util.Instance.EmployeeTasks, value);
            }
        }
    }
}
