/*
 * Holds one client record that Newtonsoft fills from camelCase JSON keys, plus a BackgroundColor
 * property that has no JsonProperty attribute.
 */
using System;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace BrideLor
{
    public class ActiveClient
    {
        [JsonProperty("clientId")]
        public int ClientId { get; set; }

        [JsonProperty("companyId")]
        public int CompanyId { get; set; }

        [JsonProperty("clientName")]
        public string ClientName { get; set; }

        /// <summary>
        /// Nullable, so a missing or null employeeUid stays null rather than zero.
        /// </summary>
        [JsonProperty("employeeUid")]
        public Int64? EmployeeUid { get; set; }

        public Color BackgroundColor { get; set; }
    }
}
