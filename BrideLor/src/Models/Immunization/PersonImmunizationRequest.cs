/*
 * Holds the JSON body sent to create or update an immunization record: its type, status and final
 * date, plus documents to add and images to remove.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrideLor.Models.Immunization
{
    /// <summary>
    /// Body of the immunization record create and update calls.
    /// </summary>
    public class PersonImmunizationRequest
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("immunizationType")]
        public string ImmunizationType { get; set; }

        [JsonProperty("immunizationStatus")]
        public bool ImmunizationStatus { get; set; }

        /// <summary>
        /// en-US date text.
        /// </summary>
        [JsonProperty("finalImmunizationDate")]
        public string FinalImmunizationDate { get; set; }

        /// <summary>
        /// Files and DeletedImages travel in one body, so a single update can add documents and
        /// remove existing ones by Guid.
        /// </summary>
        [JsonProperty("files")]
        public List<ImmunizationDocument> Files { get; set; }

        [JsonProperty("deletedImages")]
        public List<Guid> DeletedImages { get; set; }
    }
}
