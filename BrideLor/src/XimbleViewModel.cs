using System;
using System.Windows.Input;
using BrideLor.ViewModels;
using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// The scheduling app launcher page: it opens the app with the session's sign-on token
    /// (Util.Instance.XimbleToken), or its store page when the app is not installed.
    /// </summary>
    public class XimbleViewModel : ViewModelBase
    {
        public XimbleViewModel(bool isAppInstalled)
        {
            IsAppInstalled = isAppInstalled;
            OpenCommand = new Command(async () =>
            {
                if (IsAppInstalled)
                {
                    var appHandler = DependencyService.Get<IAppHandler>();
                    if (appHandler != null)
                    {
                        await appHandler.LaunchApp(AppConstants.XimbleUriScheme);
                    }
                }
                else
                {
                    Device.OpenUri(new Uri(AppConstants.XimbleStoreUrl));
                }
            });
        }

        public override string PageName => "Ximble";

        public string Title => ResourceHandler.GetPropertyValue("XimbleMenu");

        public bool IsAppInstalled { get; }

        /// <summary>
        /// The prompt to get the app, shown when it is not installed.
        /// </summary>
        public string Message => IsAppInstalled ? string.Empty : ResourceHandler.GetPropertyValue("lblXimblePrompt");

        public ICommand OpenCommand { get; }
    }
}
