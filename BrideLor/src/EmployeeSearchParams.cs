/*
 * Carries a directory search request for JSON serialization: a free-text term under "searchterm"
 * plus filters, each pairing a property name with its accepted values.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BrideLor
{
    public class EmployeeSearchParams
    {
        [JsonProperty("searchterm")]
        public string searchterm { get; set; }

        [JsonProperty("filters")]
        public List<Filters> filters { get; set; }
    }

    public class Filters
    {
        public string PropertyName { get; set; }
        public string[] FilterValue { get; set; }
    }
}
