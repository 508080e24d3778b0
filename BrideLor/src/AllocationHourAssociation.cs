using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// Ties an hour entry to a time sheet allocation group; Source tells where the hours came from
    /// ("ProjectTimesheet" for hours entered on the time sheet).
    /// </summary>
    public class AllocationHourAssociation
    {
        [JsonProperty("allocationGroupId")]
        public string AllocationGroupId { get; set; }

        [JsonProperty("source")]
        public string Source { get; set; }
    }
}
