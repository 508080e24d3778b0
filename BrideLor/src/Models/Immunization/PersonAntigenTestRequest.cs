using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrideLor.Models.Immunization
{
    /// <summary>
    /// Body of the antigen-test record create and update calls.
    /// </summary>
    public class PersonAntigenTestRequest
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("testType")]
        public string TestType { get; set; }

        /// <summary>
        /// "Positive" or "Negative".
        /// </summary>
        [JsonProperty("testResult")]
        public string TestResult { get; set; }

        /// <summary>
        /// en-US date text.
        /// </summary>
        [JsonProperty("testDate")]
        public string TestDate { get; set; }

        [JsonProperty("images")]
        public List<ImmunizationDocument> Images { get; set; }

        [JsonProperty("deletedImages")]
        public List<Guid> DeletedImages { get; set; }
    }
}
