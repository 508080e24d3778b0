/*
 * Holds a selected task and opens its EventUrl in the device browser when it is tapped.
 */
namespace BrideLor.ViewModels.TasksAndNotifications
{
    using System;
    using System.Windows.Input;
    using Xamarin.Forms;

    public class GoToWebViewModel : ViewModelBase
    {
        private EmployeeTask _selectedTask;

        public EmployeeTask SelectedTask
        {
            get => _selectedTask;
            set
            {
                _selectedTask = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// SelectedTask is not set here. It must be assigned before the tap command runs, because
        /// the command reads _selectedTask.EventUrl directly.
        /// </summary>
        public GoToWebViewModel()
        {
        }

        public ICommand TappedZallariaUrlCommand => new Command(() =>
        {
            if (!string.IsNullOrEmpty(_selectedTask.EventUrl))
            {
                Device.OpenUri(new Uri(_selectedTask.EventUrl));
            }
        });
    }
}
