using System.Collections.Generic;

namespace BrideLor
{
    /// <summary>
    /// Both ids are strings here, while the REST interfaces take numeric ids, so callers convert
    /// them before logging.
    /// </summary>
    public interface IPendoSdk
    {
        /// <summary>
        /// Identify the employee with Pendo.
        /// </summary>
        /// <param name="userId">The employee's identification number.</param>
        /// <param name="clientId">The employee's client's identification number.</param>
        /// <param name="data">Any additional identification data to associate with the profile.</param>
        void LogUserInfo(string userId, string clientId, Dictionary<string, string> data);

        /// <summary>
        /// Log an event with Pendo.
        /// </summary>
        /// <param name="eventName">The name of the event being logged.</param>
        void LogEvent(string eventName);
    }
}
