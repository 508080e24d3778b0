// Stand-in for Plugin.Geolocator: the device's position comes from BRIDELOR_POSITION ("lat,lon" or "lat,lon,accuracy"); without it there is no fix (GetPositionAsync throws, GetLastKnownLocationAsync returns null).
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public Position()
        {
        }

        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Accuracy { get; set; }
    }

    public enum GeolocationError
    {
        PositionUnavailable,
        Unauthorized
    }

    public class GeolocationException : Exception
    {
        public GeolocationException(GeolocationError error)
            : base("A geolocation error occured: " + error)
        {
            Error = error;
        }

        public GeolocationError Error { get; }
    }

    public class PositionEventArgs : EventArgs
    {
        public PositionEventArgs(Position position)
        {
            Position = position;
        }

        public Position Position { get; }
    }

    public class PositionErrorEventArgs : EventArgs
    {
        public PositionErrorEventArgs(GeolocationError error)
        {
            Error = error;
        }

        public GeolocationError Error { get; }
    }

    public enum ActivityType
    {
        Other,
        AutomotiveNavigation,
        Fitness,
        OtherNavigation
    }

    public class ListenerSettings
    {
        public ActivityType ActivityType { get; set; }
        public bool AllowBackgroundUpdates { get; set; }
        public bool DeferLocationUpdates { get; set; }
        public double? DeferralDistanceMeters { get; set; }
        public TimeSpan? DeferralTime { get; set; }
        public bool ListenForSignificantChanges { get; set; }
        public bool PauseLocationUpdatesAutomatically { get; set; }
    }

    public interface IGeolocator
    {
        double DesiredAccuracy { get; set; }
        bool IsListening { get; }
        event EventHandler<PositionEventArgs> PositionChanged;
        event EventHandler<PositionErrorEventArgs> PositionError;
        Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false);
        Task<Position> GetLastKnownLocationAsync();
        Task<bool> StartListeningAsync(TimeSpan minimumTime, double minimumDistance, bool includeHeading = false, ListenerSettings listenerSettings = null);
        Task<bool> StopListeningAsync();
    }
}

namespace Plugin.Geolocator
{
    public static class CrossGeolocator
    {
        static readonly IGeolocator current = new DeviceGeolocator();

        public static IGeolocator Current
        {
            get { return current; }
        }
    }

    class DeviceGeolocator : IGeolocator
    {
        public double DesiredAccuracy { get; set; } = 100;

        public bool IsListening { get; private set; }

        public event EventHandler<PositionEventArgs> PositionChanged;
        public event EventHandler<PositionErrorEventArgs> PositionError;

        /// <summary>
        /// Timeout, token and heading are ignored, which the plugin honours; the answer comes at
        /// once from the environment.
        /// </summary>
        public Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false)
        {
            var position = ReadPosition();
            if (position == null)
                return Task.FromException<Position>(new GeolocationException(GeolocationError.PositionUnavailable));
            return Task.FromResult(position);
        }

        public Task<Position> GetLastKnownLocationAsync()
        {
            return Task.FromResult(ReadPosition());
        }

        /// <summary>
        /// Raises one PositionChanged or PositionError synchronously before returning and none
        /// afterwards, so handlers must be attached first; the plugin reports updates from the
        /// location service while listening, and minimumTime and minimumDistance are ignored here.
        /// </summary>
        public Task<bool> StartListeningAsync(TimeSpan minimumTime, double minimumDistance, bool includeHeading = false, ListenerSettings listenerSettings = null)
        {
            IsListening = true;
            var position = ReadPosition();
            if (position != null)
                PositionChanged?.Invoke(this, new PositionEventArgs(position));
            else
                PositionError?.Invoke(this, new PositionErrorEventArgs(GeolocationError.PositionUnavailable));
            return Task.FromResult(true);
        }

        public Task<bool> StopListeningAsync()
        {
            IsListening = false;
            return Task.FromResult(true);
        }

        /// <summary>
        /// Without a third part Accuracy stays 0; a single part or a non-number throws from
        /// indexing or parsing, not a GeolocationException.
        /// </summary>
        static Position ReadPosition()
        {
            var text = Environment.GetEnvironmentVariable("BRIDELOR_POSITION");
            if (string.IsNullOrWhiteSpace(text))
                return null;
            var parts = text.Split(',');
            var position = new Position(
                double.Parse(parts[0].Trim(), CultureInfo.InvariantCulture),
                double.Parse(parts[1].Trim(), CultureInfo.InvariantCulture));
            if (parts.Length > 2)
                position.Accuracy = double.Parse(parts[2].Trim(), CultureInfo.InvariantCulture);
            return position;
        }
    }
}
