using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BrideLor.Models.ApiRequests;
using BrideLor.Styles;
using static BrideLor.Utilities.CustomExtensions;
using static BrideLor.Utilities.CustomBindableProperties;
namespace BrideLor
{
	public partial class EmployeeTimeCardDailyDetailsView : ContentPage, ITapLock
	{
	}
}
