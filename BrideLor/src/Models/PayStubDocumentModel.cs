/*
 * Deserializes metadata for a pay stub file: employee, payroll and client identifiers, check and
 * process dates, report identity, file name, download location and timestamps.
 */
using System;
using Newtonsoft.Json;

namespace BrideLor.Models
{
    public class PayStubDocumentModel
    {        
        [JsonProperty("employeeUid")]
        public long EmployeeUid { get; set; }

        [JsonProperty("payrollUid")]
        public long PayrollUid { get; set; }

        [JsonProperty("checkDate")]
        public DateTime CheckDate { get; set; }

        [JsonProperty("processDate")]
        public DateTime ProcessDate { get; set; }

        [JsonProperty("uniqueId")]
        public string UniqueId { get; set; }

        /// <summary>
        /// Typed long here, while TaxDocumentModel and DepartmentModel use int for their client id.
        /// </summary>
        [JsonProperty("clientId")]
        public long ClientId { get; set; }

        [JsonProperty("reportName")]
        public string ReportName { get; set; }

        [JsonProperty("reportUid")]
        public string ReportUid { get; set; }

        [JsonProperty("fileName")]
        public string Filename { get; set; }

        [JsonProperty("downloadUrl")]
        public string DownloadUrl { get; set; }

        [JsonProperty("created")]
        public DateTime Created { get; set; }

        /// <summary>
        /// LastModified is the only nullable date here; the others fall back to DateTime.MinValue
        /// when their key is absent.
        /// </summary>
        [JsonProperty("lastModified")]
        public DateTime? LastModified { get; set; }

        /// <summary>
        /// Has no JsonProperty mapping and nothing in this class sets it, so it stays null until
        /// other code fills it.
        /// </summary>
        public string FormattedDate { get; set; }
    }
}
