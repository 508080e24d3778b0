// The missing piece of DeviceLanguageDependencyService: the device language as a culture name.
using System.Globalization;

namespace BrideLor.Droid
{
	public partial class DeviceLanguageDependencyService
	{
		/// <summary>
		/// The device's UI culture name, e.g. "en-US" or "es-MX".
		/// </summary>
		public string GetDeviceLanguage()
		{
			return CultureInfo.CurrentUICulture.Name;
		}
	}
}
