/*
 * Maps a not-found response's $id and message JSON fields onto Id and Message.
 */
using Newtonsoft.Json;

namespace BrideLor
{
    public class EmployeeNotFoundModel
    {
        [JsonProperty("$id")]
        public string Id { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
