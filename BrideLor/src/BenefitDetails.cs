/*
 * Plain data classes for benefit details. Dependents, beneficiaries and resource links are read
 * from JSON by Newtonsoft.Json, using the camelCase keys given in their JsonProperty attributes.
 * BenefitDetailsDisplayModel gathers lists of these with generic name/value rows and two flags for
 * display. Members without an attribute, such as the formatted date strings and the middle-name
 * visibility flags, are computed or set by client code.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrideLor
{
    public class BenefitDetailsDependent
    {
        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("middleName")]
        public string MiddleName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        /// <summary>
        /// DateOfBirth is a non-nullable DateTime, so a missing "dateOfBirth" key leaves it at
        /// DateTime.MinValue, and FormattedDateOfBirth then shows that date.
        /// </summary>
        [JsonProperty("dateOfBirth")]
        public DateTime DateOfBirth { get; set; }

        [JsonProperty("relationship")]
        public string Relationship { get; set; }

        [JsonProperty("existingPatient")]
        public bool ExistingPatient { get; set; }

        [JsonProperty("primaryCarePhysicianId")]
        public string PrimaryCarePhysicianId { get; set; }

        [JsonProperty("coverageEffectiveDate")]
        public DateTime CoverageEffectiveDate { get; set; }

        /// <summary>
        /// Unlike the effective date, the end date stays as the raw JSON string, so it is neither
        /// parsed nor formatted.
        /// </summary>
        [JsonProperty("coverageEndDate")]
        public string CoverageEndDate { get; set; }

        /// <summary>
        /// ToShortDateString follows the current culture, so the same date may appear as
        /// month/day/year or day/month/year depending on device settings.
        /// </summary>
        public string FormattedCoverageEffectiveDate => CoverageEffectiveDate.ToShortDateString();
        public string FormattedDateOfBirth => DateOfBirth.ToShortDateString();

        public bool IsMiddleNameVisible { get; set; } // Hides empty value on XAML
    }

    public class BenefitDetailsBeneficiary
    {
        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("middleName")]
        public string MiddleName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("relationship")]
        public string Relationship { get; set; }

        [JsonProperty("beneficiaryType")]
        public string BeneficiaryType { get; set; }

        /// <summary>
        /// Allocation is a plain double, and nothing here limits its range or checks that the
        /// beneficiaries' allocations add up to a total.
        /// </summary>
        [JsonProperty("allocation")]
        public double Allocation { get; set; }

        public bool IsMiddleNameVisible { get; set; } // Hides empty value on XAML
    }

    public class BenefitDetailsResource
    {
        [JsonProperty("resourceKey")]
        public long ResourceKey { get; set; }

        [JsonProperty("resourceName")]
        public string ResourceName { get; set; }

        [JsonProperty("fileName")]
        public string FileName { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("isResource")]
        public bool IsResource { get; set; }
    }

    public class BenefitDetailsListItem
    {
        /// <summary>
        /// PropertyName and PropertyValue have no JsonProperty attribute, so Newtonsoft matches
        /// them by member name, while PropertyNote names its key explicitly.
        /// </summary>
        public string PropertyName { get; set; }

        public string PropertyValue { get; set; }

        [JsonProperty("PropertyNote")]
        public string PropertyNote { get; set; }
    }

    public class BenefitDetailsDisplayModel
    {
        /// <summary>
        /// No list has an initializer, so each stays null until code assigns it.
        /// </summary>
        public List<BenefitDetailsListItem> BenefitDetailsListItem { get; set; }

        public List<BenefitDetailsDependent> Dependents { get; set; }

        public List<BenefitDetailsBeneficiary> Beneficiaries { get; set; }

        public List<BenefitDetailsResource> Resources { get; set; }

        public bool IsPendingEOI { get; set; }

        public bool IsInvestment { get; set; }
    }
}
