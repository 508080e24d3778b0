/*
 * Deserializes metadata for a tax document file: report type, display name, employee and client
 * ids, year, report identity, file name, download location, and nullable creation and modification
 * times.
 */
using System;
using Newtonsoft.Json;

namespace BrideLor.Models
{
    public class TaxDocumentModel
    {
        [JsonProperty("reportType")]
        public string ReportType { get; set; }

        [JsonProperty("formattedDocumentName")]
        public string FormattedDocumentName { get; set; }

        [JsonProperty("employeeUid")]
        public long EmployeeUid { get; set; }

        [JsonProperty("year")]
        public int Year { get; set; }

        [JsonProperty("uniqueId")]
        public string UniqueId { get; set; }

        /// <summary>
        /// Typed int here, whereas PayStubDocumentModel uses long for clientId.
        /// </summary>
        [JsonProperty("clientId")]
        public int ClientId { get; set; }

        [JsonProperty("reportName")]
        public string ReportName { get; set; }

        [JsonProperty("reportUid")]
        public string ReportUid { get; set; }

        [JsonProperty("fileName")]
        public string FileName { get; set; }

        [JsonProperty("downloadUrl")]
        public string DownloadUrl { get; set; }

        /// <summary>
        /// Property names differ from the JSON keys created and lastModified, so renaming a key
        /// means changing the attribute, not the property.
        /// </summary>
        [JsonProperty("created")]
        public DateTime? CreatedDateTime { get; set; }

        [JsonProperty("lastModified")]
        public DateTime? LastModifiedDateTime { get; set; }
    }
}
