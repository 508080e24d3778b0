using Newtonsoft.Json;

namespace BrideLor.Models
{
    /// <summary>
    /// Serializes as {"idea": {...}}. In Idea, the C# names Title, InitialVotes and CreatedBy map
    /// to the keys name, initial_votes and created_by.
    /// </summary>
    public class FeedbackModel
    {
        [JsonProperty("idea")]
        public Idea Idea { get; set; }
    }

    /// <summary>
    /// InitialVotes is a non-nullable int and is sent as 0 when it is not set.
    /// </summary>
    public class Idea
    {
        /// <summary>
        /// Title of the feedback message passed to UserVoice by our app.
        /// </summary>
        [JsonProperty("name")]
        public string Title { get; set; }

        /// <summary>
        /// Description of the feedback message passed to UserVoice by our app. 
        /// </summary>
        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Votes that a feedback/feature message starts with while passed to UserVoice by our app.
        /// </summary>
        [JsonProperty("initial_votes")]
        public int InitialVotes { get; set; }

        /// <summary>
        /// Identifier to indicate which user submitted this feedback message.
        /// </summary>
        [JsonProperty("created_by")]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Comma-separated string representing tags that we submit via our mobile app.
        /// </summary>       
        [JsonProperty("tags")]
        public string Tags { get; set; }
    }
}
