/*
 * Wraps one notification for a details view, assigning it through the notifying setter so bindings
 * pick it up.
 */
namespace BrideLor.ViewModels.TasksAndNotifications
{
    public class NotificationDetailsViewModel : ViewModelBase
    {
        private EmployeeNotification _selectedNotification;

        public EmployeeNotification SelectedNotification
        {
            get => _selectedNotification;
            set
            {
                _selectedNotification = value;
                OnPropertyChanged();
            }
        }

        public NotificationDetailsViewModel(EmployeeNotification notification)
        {
            SelectedNotification = notification;
        }
    }
}
