using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zallaria.Mobile.Chat.Models.v1
{
    /// <summary>
    /// One page of a paged list, such as the chat company directory.
    /// </summary>
    public class PaginatedResult<T>
    {
        [JsonProperty("count")]
        public int Count { get; set; }

        [JsonProperty("results")]
        public List<T> Results { get; set; } = new List<T>();
    }
}
