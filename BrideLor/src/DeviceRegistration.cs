/*
 * Describes one device registration as a JSON object, with each key fixed by its JsonProperty
 * attribute and the tags nested as a Tag object.
 */
using Newtonsoft.Json;

namespace BrideLor
{
    public class DeviceRegistration
    {
        [JsonProperty(PropertyName = "platform")]
        public string Platform { get; set; }

        [JsonProperty(PropertyName = "deviceToken")]
        public string DeviceToken { get; set; }

        [JsonProperty(PropertyName = "tags")]
        public Tag Tags { get; set; }

        [JsonProperty(PropertyName = "registrationId")]
        public string RegistrationId { get; set; }
    }
}
