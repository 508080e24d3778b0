/*
 * Holds the home page's display state: a greeting chosen by the current hour, the signed-in user's
 * name and the selected client read from Util, and an optional limited-access view. The
 * limited-access view is built only if IsLimitedAccessHomeViewVisible is set before
 * LoadLimitedAccessHomePage is called. RefreshCommand fetches nothing itself: it sets IsBusy for
 * one second and then raises ReloadData, so subscribers must do the actual reload.
 */
using System;
using System.Windows.Input;
using BrideLor.ViewModels;
using BrideLor.ViewModels.PayDetails;
using Xamarin.Forms;

namespace BrideLor
{
    public class HomeViewModel : ViewModelBase
    {
        #region Public properties

        public EventHandler ReloadData { get; set; }

        public string PageName
        {
            get { return "Home"; }
        }
        public string ClientName
        {
            // Requires a client to be selected already, since SelectedClient is dereferenced with
            // no null check.
            get { return Util.Instance.SelectedClient.ClientName; }
        }
        
        public string LoginUserName
        {
            get
            {
                // Returns null until both the auth result and its user info exist. Otherwise the
                // two names are joined with one space, so FirstName "A" and LastName "B" give "A
                // B".
                if (Util.Instance.AuthResult != null && Util.Instance.AuthResult.UserInfo != null)
                {
                    return $"{Util.Instance.AuthResult.UserInfo.FirstName} " +
                    $"{Util.Instance.AuthResult.UserInfo.LastName}";
                }

                return null;
            }
        }

        private bool _isLimitedAccessHomeViewVisible;
        public bool IsLimitedAccessHomeViewVisible
        {
            get { return _isLimitedAccessHomeViewVisible; }
            // Unlike IsBusy, this setter raises the change notification even when the value is
            // unchanged.
            set { _isLimitedAccessHomeViewVisible = value; OnPropertyChanged("IsLimitedAccessHomeViewVisible"); }
        }

        ContentView _limitedAccessHomePage;

        public ContentView LimitedAccessHomePage
        {
            get { return _limitedAccessHomePage; }
            set { _limitedAccessHomePage = value; OnPropertyChanged("LimitedAccessHomePage"); }
        }
        #endregion

        #region Constructor
        public HomeViewModel() { }
        #endregion

        public void LoadLimitedAccessHomePage()
        {     
            // When the flag is false, the existing LimitedAccessHomePage is left as it is, not
            // cleared. Each call while the flag is true builds a new page and view model.
            if (_isLimitedAccessHomeViewVisible)
            {
                LimitedAccessHomePage = new LimitedAccessHomePage(new LimitedAccessHomePageViewModel(new PayDetailsErrorHandler()));
            }
        }
        private bool isBusy;

        public bool IsBusy
        {
            get { return isBusy; }

            set
            {
                // Skipping equal values prevents redundant IsBusy notifications to the UI.
                if (isBusy == value)
                {
                    return;
                }

                isBusy = value;

                OnPropertyChanged("IsBusy");
            }
        }

        public string Greeting
        {
            get
            {
                // Hours 0–11 give morning, 12–15 afternoon and 16–23 evening; for example, 15:59
                // is afternoon. The property raises no change notification, so the text updates
                // only when something reads it again.
                if (DateTime.Now.Hour < 12)
                {
                    return ResourceHandler.GetControlValue("lblMorning");
                }
                if (DateTime.Now.Hour < 16)
                {
                    return ResourceHandler.GetControlValue("lblAfternoon");
                }
                else
                {
                    return ResourceHandler.GetControlValue("lblEvening");
                }
            }
        }
        private ICommand refreshCommand;
        public ICommand RefreshCommand
        {
            get
            {
                // The command is created on first access and then reused.
                return refreshCommand ??
                    (refreshCommand = new Command(async () => await ExecuteRefreshCommand()));
            }
        }

        async System.Threading.Tasks.Task ExecuteRefreshCommand()
        {
            // Without a valid session the refresh does nothing, and IsBusy is not set.
            if (Util.Instance.HasValidSession(false))
            {
                // A refresh started while one is still pending is ignored.
                if (IsBusy)
                    return;

                IsBusy = true;

                // Device.StartTimer runs this callback on the UI thread after one second.
                // Returning false stops the timer, so it fires only once.
                Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                {
                    IsBusy = false;

                    // Tell the UI to reload controls.
                    ReloadData?.Invoke(this, EventArgs.Empty);
                    return false;
                });
            }
        }
    }
}
