/*
 * The API's error body, with Pascal-case keys matching the JSON: message, exception message,
 * exception type and stack trace.
 */
using Newtonsoft.Json;

namespace BrideLor.Models.TimeOff
{
    public class ApiErrorResponse
    {
        [JsonProperty("Message")]
        public string Message { get; set; }

        [JsonProperty("ExceptionMessage")]
        public string ExceptionMessage { get; set; }

        [JsonProperty("ExceptionType")]
        public string ExceptionType { get; set; }

        [JsonProperty("StackTrace")]
        public string StackTrace { get; set; }
    }
}
