using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BrideLor.ViewModels
{
    /// <summary>
    /// Base of the app's view models: property change notification, the busy flag that Busy
    /// toggles, the page name the navigation bar shows, and the tap lock of modal pages.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetObservableProperty(ref _isBusy, value); }
        }

        /// <summary>
        /// Pages without a name of their own return an empty string.
        /// </summary>
        public virtual string PageName => string.Empty;

        /// <summary>
        /// Set by modal views that lock their own controls while a tap is being handled.
        /// </summary>
        public bool TapLocked { get; set; }

        /// <summary>
        /// Called with no argument from a property setter, it raises the change for that property.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Stores the value and raises the change only when the value differs from the field.
        /// Returns whether it changed.
        /// </summary>
        protected bool SetObservableProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
