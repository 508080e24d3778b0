/*
 * A JSON-mapped bundle of four lookup lists. None has an initializer, so Newtonsoft leaves a list
 * null when its key is absent, and readers should check before iterating.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// The fixed value lists the profile editors offer.
    /// </summary>
    public class ConstantLookupModel
    {
        [JsonProperty("prefixList")]
        public List<SystemLookup> PrefixList { get; set; }

        [JsonProperty("suffixList")]
        public List<SystemLookup> SuffixList { get; set; }

        [JsonProperty("countryLookups")]
        public List<CountryLookup> CountryLookups { get; set; }

        [JsonProperty("stateLookups")]
        public List<StateLookup> StateLookups { get; set; }
    }
}
