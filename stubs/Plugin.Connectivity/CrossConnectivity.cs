// Stand-in for Plugin.Connectivity: the device is connected; ConnectivityChanged exists for subscribers and is not raised.
using System;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity.Abstractions
{
    public class ConnectivityChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }
    }

    public delegate void ConnectivityChangedEventHandler(object sender, ConnectivityChangedEventArgs e);

    public interface IConnectivity
    {
        bool IsConnected { get; }
        event ConnectivityChangedEventHandler ConnectivityChanged;
    }
}

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        static readonly IConnectivity current = new DeviceConnectivity();

        public static IConnectivity Current
        {
            get { return current; }
        }
    }

    class DeviceConnectivity : IConnectivity
    {
        public bool IsConnected
        {
            // Always true here, where Plugin.Connectivity reports the device's actual network
            // state.
            get { return true; }
        }

        public event ConnectivityChangedEventHandler ConnectivityChanged;
    }
}
