/*
 * Android implementation of IPendoSdk, registered with the Xamarin.Forms dependency service, that
 * forwards visitor details and named events to MelraRix.Insert. Visitor info is sent only once
 * Util.Instance.AuthResult is set. Events always carry the last login info as UserId and, when a
 * client is selected, its ClientId and EmployeeUid. Exceptions are reported and never rethrown to
 * the caller.
 */
using System;
using System.Collections.Generic;
using MelraRix;

[assembly: Xamarin.Forms.Dependency(typeof(BrideLor.Droid.PendoDependencyService))]
namespace BrideLor.Droid
{
    public class PendoDependencyService : IPendoSdk
    {
        public void LogUserInfo(string userId, string clientId, Dictionary<string, string> data)
        {
            try
            {
                // Calls made before authentication are silently dropped rather than queued.
                if (Util.Instance.AuthResult != null)
                {
                    MelraRix.Insert.SetVisitor(userId, clientId, data);
                }
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
            }
        }

        public void LogEvent(string eventName)
        {
            try
            {
                var eventProperties = new Dictionary<string, string>();
                eventProperties.Add("UserId", Settings.LastLoginInfo);

                // Without a selected client, the event is sent with UserId as its only property.
                if (Util.Instance.SelectedClient != null)
                {
                    eventProperties.Add("ClientId", Util.Instance.SelectedClient.ClientId.ToString());
                    eventProperties.Add("EmployeeUid", Util.Instance.SelectedClient.EmployeeUid.ToString());
                }
                
                MelraRix.Insert.EventOccurred(eventName, eventProperties);
            }
            catch(Exception ex)
            {
                Logger.ReportException(ex);
            }
        }
    }
}
