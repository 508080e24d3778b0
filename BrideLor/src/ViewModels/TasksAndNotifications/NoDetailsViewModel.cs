/*
 * Backs the view for a task with no further details. Its only action opens the task's EventUrl and
 * is skipped when the URL is empty.
 */
namespace BrideLor.ViewModels.TasksAndNotifications
{
    using System;
    using System.Windows.Input;
    using Xamarin.Forms;

    public class NoDetailsViewModel : ViewModelBase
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

        public NoDetailsViewModel(EmployeeTask task)
        {
            // The task is stored through the notifying setter. It must be non-null for the tap
            // command, which reads its EventUrl without a check.
            SelectedTask = task;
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
