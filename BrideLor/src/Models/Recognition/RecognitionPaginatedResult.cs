/*
 * Generic page of results with a total count and next and previous links, read from JSON. Offset
 * is kept as a further pagination member.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BrideLor.Models.Recognition
{
    public class RecognitionPaginatedResult<T>
    {
        public RecognitionPaginatedResult()
        {
        }

        /// <summary>
        /// Wraps an existing sequence as a page; count, links and offset keep their defaults.
        /// </summary>
        public RecognitionPaginatedResult(IEnumerable<T> results)
        {
            Results = results;
        }

        [JsonProperty("count")]
        public int Count { get; set; }

        [JsonProperty("next")]
        public string Next { get; set; }

        [JsonProperty("previous")]
        public string Previous { get; set; }

        [JsonProperty("offset")]
        public string Offset { get; set; } //extra property for pagination offset (don't remove this)

        [JsonProperty("results")]
        public IEnumerable<T> Results { get; set; }
    }
}
