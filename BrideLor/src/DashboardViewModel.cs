/*
 * Declares a view model with only an empty constructor; everything else comes from ViewModelBase.
 */
using Microsoft.AppCenter.Crashes;
using BrideLor;
using BrideLor.ViewModels;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace BrideLor
{
    public class DashboardViewModel : ViewModelBase
    {
        public DashboardViewModel()
        {
        }
    }
}
