/*
 * Holds a chat participant's display data and reports changes through INotifyPropertyChanged, but
 * only PhotoUrl and IsPhotoUrlAvailable raise change events; the other properties are plain
 * auto-properties whose changes are not reported.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace BrideLor
{
    public class Author : INotifyPropertyChanged
    {
        string _photoUrl;
        bool _isPhotoUrlAvailable;

        public string Identity { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Avatar { get; set; }
        public string NameInitials { get; set; }
        public Color NameInitialsColor { get; set; }
        public string PhotoUrl
        {
            get => _photoUrl;
            set
            {
                _photoUrl = value;
                // This is recomputed on every PhotoUrl assignment, so null, empty or
                // whitespace-only URLs give false, and this flag's change event fires before the
                // PhotoUrl event below.
                IsPhotoUrlAvailable = !string.IsNullOrWhiteSpace(PhotoUrl);
                OnPropertyChanged();
            }
        }
        public bool IsPhotoUrlAvailable
        {
            get => _isPhotoUrlAvailable;
            set
            {
                _isPhotoUrlAvailable = value;
                OnPropertyChanged();
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
