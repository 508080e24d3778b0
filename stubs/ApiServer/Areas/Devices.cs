// Stand-in for the app's push registration API (mobileinfrastructureservice/api/Registration).
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// Stores the signed-in user's device registration (a new id when none is sent, else an update
    /// of that one) and replies with its id as a JSON string.
    /// </summary>
    public static class DevicesArea
    {
        public static void MapDevices(this WebApplication app, Store store)
        {
            app.MapPost("/mobileinfrastructureservice/api/Registration/v2_2/CreateorUpdateDeviceRegistration", async (HttpRequest request) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                var fields = await Requests.ReadFieldsAsync(request);
                var registrationId = fields.Field("registrationId");
                if (string.IsNullOrEmpty(registrationId))
                {
                    registrationId = Guid.NewGuid().ToString();
                }
                lock (store.Sync)
                {
                    store.DeviceRegistrations[registrationId] = Store.LastDeviceRegistration = new DeviceRecord
                    {
                        RegistrationId = registrationId,
                        Platform = fields.Field("platform"),
                        DeviceToken = fields.Field("deviceToken"),
                        Username = session.User.Username,
                        ClientId = session.ClientId,
                        Fields = fields,
                    };
                }
                return Results.Json(registrationId, Store.Json);
            });
        }
    }

    public partial class Store
    {
        public Dictionary<string, DeviceRecord> DeviceRegistrations { get; } = new Dictionary<string, DeviceRecord>();

        /// <summary>
        /// The latest registration stored, as LastMfaCode is the latest code.
        /// </summary>
        public static DeviceRecord LastDeviceRegistration { get; set; }
    }

    public class DeviceRecord
    {
        public string RegistrationId { get; set; }
        public string Platform { get; set; }
        public string DeviceToken { get; set; }
        public string Username { get; set; }
        public int ClientId { get; set; }

        /// <summary>
        /// Every field sent, as received.
        /// </summary>
        public Dictionary<string, string> Fields { get; set; }
    }
}
