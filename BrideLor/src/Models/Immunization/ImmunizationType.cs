using Newtonsoft.Json;

namespace BrideLor.Models.Immunization
{
    /// <summary>
    /// One kind of immunization or test the company records.
    /// </summary>
    public class ImmunizationType
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }
    }
}
