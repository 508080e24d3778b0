/*
 * Holds one immunization or antigen-test record read from JSON and derives the text the record
 * list shows. Nullable dates pass through FormatDate, which turns a missing date into an empty
 * string and otherwise returns DateTimeHelper's short date in the current culture. Yes and no text
 * is looked up through ResourceHandler rather than fixed here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrideLor.Helpers;
using Newtonsoft.Json;

namespace BrideLor.Models.Immunization
{
    /// <summary>
    /// One immunization or antigen-test record of an employee; the formatted properties feed the
    /// record list.
    /// </summary>
    public class PersonImmunization
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("employeeInfo")]
        public EmployeeInfo EmployeeInfo { get; set; }

        [JsonProperty("immunizationType")]
        public string ImmunizationType { get; set; }

        [JsonProperty("immunizationStatus")]
        public bool ImmunizationStatus { get; set; }

        [JsonProperty("finalImmunizationDate")]
        public DateTime? FinalImmunizationDate { get; set; }

        [JsonProperty("isTestResult")]
        public bool IsTestResult { get; set; }

        [JsonProperty("testType")]
        public string TestType { get; set; }

        [JsonProperty("testDate")]
        public DateTime? TestDate { get; set; }

        [JsonProperty("isPositiveResult")]
        public bool IsPositiveResult { get; set; }

        [JsonProperty("lastEditedDate")]
        public DateTime? LastEditedDate { get; set; }

        [JsonProperty("images")]
        public List<ImmunizationDocument> Images { get; set; }

        /// <summary>
        /// The type names offered when the record is edited; set by the records view model.
        /// </summary>
        [JsonIgnore]
        public List<ImmunizationType> ImmunizationTypes { get; set; }

        public string FormattedFinalImmunizationDate => FormatDate(FinalImmunizationDate);

        public string FormattedTestDate => FormatDate(TestDate);

        public string FormattedLastEditedDate => FormatDate(LastEditedDate);

        /// <summary>
        /// There are only two outcomes: false, including a record that has no test at all, reads as
        /// "Negative".
        /// </summary>
        public string FormattedTestResult => IsPositiveResult ? "Positive" : "Negative";

        /// <summary>
        /// Picks the resource key from ImmunizationStatus, true giving AlertYes and false AlertNo,
        /// and returns that resource's text.
        /// </summary>
        public string IsFullyImmunized => ResourceHandler.GetPropertyValue(ImmunizationStatus ? "AlertYes" : "AlertNo");

        /// <summary>
        /// Returns exactly the same string as IsFullyImmunized.
        /// </summary>
        public string FullyImmunized => IsFullyImmunized;

        /// <summary>
        /// False for both a null and an empty Images list, so neither case counts as having
        /// documentation.
        /// </summary>
        public bool ShowDocumentation => Images != null && Images.Any();

        private static string FormatDate(DateTime? date)
        {
            return date.HasValue ? DateTimeHelper.Get_ShortDateStringInCurrentCulture(date.Value) : string.Empty;
        }
    }
}
