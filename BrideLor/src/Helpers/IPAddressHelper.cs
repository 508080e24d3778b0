using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace BrideLor.Helpers
{
    public static class IPAddressHelper
    {
        /// <summary>
        /// The device's IPv4 address on its first active network interface other than loopback, or
        /// an empty string when there is none.
        /// </summary>
        public static string GetMobileIP()
        {
            try
            {
                var address = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                    .Select(a => a.Address)
                    .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);

                return address?.ToString() ?? string.Empty;
            }
            catch (NetworkInformationException exception)
            {
                Logger.ReportException(exception);
                return string.Empty;
            }
        }
    }
}
