/*
 * Maps an error response's error and error_description JSON fields onto two string properties.
 */
using Newtonsoft.Json;

namespace BrideLor
{
    public class BadRequestModel
    {
        [JsonProperty("error")]
        public string Error { get; set; }

        [JsonProperty("error_description")]
        public string ErrorDescription { get; set; }
    }
}
