/*
 * Gets the device position through the Geolocator plugin in one of three ways: a fresh fix, the
 * last known fix, or a stream of updates that ToggleLocationTracking turns on and off. Each entry
 * point first requests location permission through PermissionsHelper and returns quietly if it is
 * not granted. Every position obtained, whether returned directly or pushed by the PositionChanged
 * handler, is written to Util.Instance.StoredPosition, the shared value other code reads. The
 * static _tracking field records whether this class started listening.
 */
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Plugin.Permissions.Abstractions;
using BrideLor.Helpers;
using System;
using System.Threading.Tasks;

namespace BrideLor
{
    public static class LocationServicesHelper
    {
        static bool _tracking;
        /// <summary>
        /// Reflects only this class's own bookkeeping: it becomes true when StartListeningAsync
        /// reports success and false after a stop.
        /// </summary>
        public static bool IsTracking => _tracking;

        public static async Task<Position> GetLocation()
        {
            try
            {
                PermissionStatus status = await PermissionsHelper.CheckPermissions(Permission.Location);
                if (status != PermissionStatus.Granted)
                {
                    return null;
                }

                //Get current phone location
                CrossGeolocator.Current.DesiredAccuracy = 50;

                // Waits at most ten seconds for a fix at the 50-meter accuracy set above. A
                // timeout or any other failure falls into the bare catch and returns null without
                // being reported.
                var location = await CrossGeolocator.Current.GetPositionAsync(TimeSpan.FromSeconds(10));

                //Store the location
                Util.Instance.StoredPosition = location;

                return location;
            }
            catch
            {
                return null;
            }
        }

        public static async Task<Position> GetCachedLocation()
        {
            try
            {
                PermissionStatus status = await PermissionsHelper.CheckPermissions(Permission.Location);
                if (status != PermissionStatus.Granted)
                {
                    return null;
                }

                // The last known location can be null when the device has none, and that null is
                // still written to StoredPosition, replacing any earlier value.
                var location = await CrossGeolocator.Current.GetLastKnownLocationAsync();

                Util.Instance.StoredPosition = location;
                return location;
            }
            catch(Exception e)
            {
                Logger.ReportException(e);
                return null;
            }
        }

        public static async Task ToggleLocationTracking()
        {
            try
            {
                PermissionStatus status = await PermissionsHelper.CheckPermissions(Permission.Location);
                if (status != PermissionStatus.Granted)
                {
                    return;
                }
                // Handlers are detached when _tracking is true and attached otherwise, before the
                // listening state changes.
                if (_tracking)
                {
                    CrossGeolocator.Current.PositionChanged -= CrossGeolocator_Current_PositionChanged;
                    CrossGeolocator.Current.PositionError -= CrossGeolocator_Current_PositionError;
                }
                else
                {
                    CrossGeolocator.Current.PositionChanged += CrossGeolocator_Current_PositionChanged;
                    CrossGeolocator.Current.PositionError += CrossGeolocator_Current_PositionError;
                }

                // Stopping depends on the plugin's IsListening rather than _tracking, so listening
                // started elsewhere is stopped here too.
                if (CrossGeolocator.Current.IsListening)
                {
                    await CrossGeolocator.Current.StopListeningAsync();
                    _tracking = false;
                }
                else
                {
                    CrossGeolocator.Current.DesiredAccuracy = 50;

                    // Asks for updates at least 30 seconds and 25 meters apart, without heading,
                    // in the foreground only, and lets the system pause updates automatically.
                    if (await CrossGeolocator.Current.StartListeningAsync(TimeSpan.FromSeconds(30), 25, false, new ListenerSettings
                    {
                        ActivityType = ActivityType.Other,
                        AllowBackgroundUpdates = false,
                        DeferLocationUpdates = false,
                        DeferralDistanceMeters = 25,
                        DeferralTime = TimeSpan.FromSeconds(300),
                        ListenForSignificantChanges = false,
                        PauseLocationUpdatesAutomatically = true
                    }))
                    {
                        // _tracking is set only when the plugin reports that listening started.
                        _tracking = true;
                    }
                }
            }
            catch(Exception e)
            {
                Logger.ReportException(e);
            }
        }

        static void CrossGeolocator_Current_PositionError(object sender, PositionErrorEventArgs e)
        {
            // The error is wrapped in an Exception only so it can be reported; listening
            // continues.
            Logger.ReportException(new Exception($"Location error: {e.Error}"));
        }

        /// <summary>
        /// Each update overwrites the shared StoredPosition, so readers see the most recent tracked
        /// fix rather than an earlier one.
        /// </summary>
        static void CrossGeolocator_Current_PositionChanged(object sender, PositionEventArgs e)
        {
            //If we don't update Util.Instance.StoredPosition, it will be 
            //stuck at the same location retrieved earlier
            Util.Instance.StoredPosition = e.Position;
             
        }
    }
}
