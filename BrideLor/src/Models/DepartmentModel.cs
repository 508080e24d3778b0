/*
 * Maps a department record from JSON, pairing a string id with a numeric uid and a client id,
 * code, description and parent code.
 */
using Newtonsoft.Json;

namespace BrideLor.Models
{
    public class DepartmentModel
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("uid")]
        public long Uid { get; set; }

        [JsonProperty("clientId")]
        public int ClientId { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("parentCode")]
        public string ParentCode { get; set; }

        /// <summary>
        /// Unlike the other members, this has no JsonProperty mapping.
        /// </summary>
        public bool IsSelected { get; set; }
    }
}
