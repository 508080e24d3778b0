using BrideLor;
using BrideLor.Droid;
using Xamarin.Forms;

[assembly: Dependency(typeof(DeviceLanguageDependencyService))]
namespace BrideLor.Droid
{
	public partial class DeviceLanguageDependencyService : IDeviceLanguage
	{
	}
}
