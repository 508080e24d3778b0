/*
 * Request body for posting a recognition: badge, message and recipient, each a string under
 * lower-case JSON names.
 */
using Newtonsoft.Json;

namespace BrideLor.Models.Recognition
{
    public class PostRecognitionModel
    {
        [JsonProperty("badge")]
        public string Badge { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("recipient")]
        public string Recipient { get; set; }
    }
}
