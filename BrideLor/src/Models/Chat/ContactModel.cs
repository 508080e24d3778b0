/*
 * Holds one chat directory contact. Newtonsoft.Json maps each property by its JsonProperty name
 * rather than its C# name.
 */
using System;
using Newtonsoft.Json;

namespace Zallaria.Mobile.Chat.Models.v1
{
    /// <summary>
    /// A person in the chat company directory.
    /// </summary>
    public class ContactModel
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        /// <summary>
        /// Name is a separate field from FirstName and LastName; nothing here builds it from them.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("photoUrl")]
        public string PhotoUrl { get; set; }
    }
}
