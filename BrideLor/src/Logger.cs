using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// The app's log: errors go to App Center Crashes and events to App Center Analytics and the
    /// in-app guides. Every entry is also written to the debug output, and errors to the standard
    /// error stream. Logging never throws to the caller.
    /// </summary>
    public static class Logger
    {
        public static void ReportException(Exception exception, IDictionary<string, string> properties = null)
        {
            if (exception == null)
            {
                return;
            }

            // The debug output gets the stack trace, the error stream one line.
            Debug.WriteLine($"Exception: {exception}{FormatProperties(properties)}");
            Console.Error.WriteLine($"{exception.GetType().Name}: {exception.Message}{FormatProperties(properties)}");
            try
            {
                Crashes.TrackError(exception, properties);
            }
            catch (Exception)
            {
                // Reporting must not fail the caller.
            }
        }

        /// <summary>
        /// Reports an error that has no exception object, such as a failed SDK callback.
        /// </summary>
        public static void ReportError(string message)
        {
            ReportException(new Exception(message));
        }

        public static void Log(string message, Exception exception)
        {
            ReportException(exception, new Dictionary<string, string> { { "Message", message } });
        }

        public static void LogToConsole(string message)
        {
            WriteError(message);
        }

        public static void TrackEvent(string eventName, IDictionary<string, string> properties = null)
        {
            Debug.WriteLine($"Event: {eventName}{FormatProperties(properties)}");
            try
            {
                Analytics.TrackEvent(eventName, properties);
                // The in-app guides get the event too, when the platform provides them.
                DependencyService.Get<IPendoSdk>()?.LogEvent(eventName);
            }
            catch (Exception)
            {
                // Analytics must not fail the caller.
            }
        }

        /// <summary>
        /// An event raised by the API layer. It carries the selected client and employee, when
        /// there is one, besides the given properties.
        /// </summary>
        public static void TrackApiEvent(string eventName, IDictionary<string, string> properties)
        {
            var apiProperties = properties == null
                ? new Dictionary<string, string>()
                : new Dictionary<string, string>(properties);
            var client = Util.Instance.SelectedClient;
            if (client != null)
            {
                apiProperties["ClientId"] = client.ClientId.ToString();
                apiProperties["EmployeeUid"] = client.EmployeeUid?.ToString();
            }

            TrackEvent(eventName, apiProperties);
        }

        /// <summary>
        /// Identifies the signed-in user: an analytics event, and the visitor of the in-app guides
        /// when the platform provides them. Does nothing before sign-in.
        /// </summary>
        public static void LogUserInfo()
        {
            var authResult = Util.Instance.AuthResult;
            if (authResult?.UserInfo == null)
            {
                return;
            }

            var client = Util.Instance.SelectedClient;
            var userId = authResult.UserInfo.UserId;
            var clientId = client?.ClientId.ToString();
            var data = new Dictionary<string, string>
            {
                { "UserId", userId },
                { "ClientId", clientId },
                { "EmployeeUid", client?.EmployeeUid?.ToString() }
            };

            TrackEvent("User Info", data);
            try
            {
                DependencyService.Get<IPendoSdk>()?.LogUserInfo(userId, clientId, data);
            }
            catch (Exception exception)
            {
                WriteError($"{exception.GetType().Name}: {exception.Message}");
            }
        }

        static void WriteError(string text)
        {
            Debug.WriteLine(text);
            Console.Error.WriteLine(text);
        }

        static string FormatProperties(IDictionary<string, string> properties)
        {
            if (properties == null || properties.Count == 0)
            {
                return string.Empty;
            }

            var parts = new List<string>();
            foreach (var property in properties)
            {
                parts.Add($"{property.Key}={property.Value}");
            }

            return " (" + string.Join(", ", parts) + ")";
        }
    }
}
