using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BrideLor.Styles;
namespace BrideLor
{
	public partial class EmployeeTimeCardDailyDetailsView : ContentPage, ITapLock
	{
	}
}
