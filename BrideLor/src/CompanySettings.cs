/*
 * Holds a company's settings as Newtonsoft.Json maps them: company id, enabled flag and an
 * optional user Guid.
 */
using System;
using Newtonsoft.Json;

namespace BrideLor
{
	public class CompanySettings
    {
        [JsonProperty("companyId")]
        public int CompanyId { get; set; }
        [JsonProperty("isEnabled")]
        public bool IsEnabled { get; set; }
        [JsonProperty("updatedByUserId")]
        public Guid? UpdatedByUserId { get; set; }
    }
}
