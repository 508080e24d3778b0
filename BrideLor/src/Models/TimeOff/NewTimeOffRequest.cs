/*
 * Request bodies and view data for employee time-off. They cover a new request with its days, an
 * update that adds an id and a status, and list rows that carry server-formatted text.
 * TimeOffErrorMessage maps an error body with an integer status, a title, a detail and a source
 * map. Request types use camel-case JSON names, while the list row and its updater use Pascal
 * case.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using BrideLor.Validations;
using Xamarin.Forms;

namespace BrideLor.Models.TimeOff
{
	public class NewTimeOffRequest
	{
		[JsonProperty("clientId")]
		public int ClientId { get; set; }

		[JsonProperty("employeeId")]
		public long EmployeeId { get; set; }

		[JsonProperty("benefitCode")]
		public string BenefitCode { get; set; }

		[JsonProperty("benefitId")]
		public string BenefitId { get; set; }

		[JsonProperty("days")]
		public List<TimeOffRequestDay> Days { get; set; }

		[JsonProperty("comment")]
		public string Comment { get; set; }
	}

	/// <summary>
	/// Reuses every new-request field and adds a nullable request id and the target status.
	/// </summary>
	public class UpdatedTimeOffRequest : NewTimeOffRequest
	{
		[JsonProperty("timeOffRequestId")]
		public Guid? TimeOffRequestId { get; set; }

		[JsonProperty("status")]
		public string Status { get; set; }
	}

	public class TimeOffModel
    {
		[JsonProperty("timeOffDate")]
		public DateTime TimeOffDate { get; set; }

		[JsonProperty("timeOffDateFormatted")]
		public string TimeOffDateFormatted { get; set; }

		[JsonProperty("hoursTaken")]
		public decimal HoursTaken { get; set; }

		[JsonProperty("hoursTakenFormatted")]
		public string HoursTakenFormatted { get; set; }
	}

    /// <summary>
    /// Day entry for the V1 request, holding whole-number hours.
    /// </summary>
    public class TimeOffRequestDayV1 : TimeOffRequestDay
    {
        [JsonProperty("hours")]
        public int Hours { get; set; }
    }

	/// <summary>
	/// One row of an employee's own request list. The server supplies the formatted range, hours
	/// and status, and StatusUpdateBy names who last changed the status.
	/// </summary>
	public class TimeOffRequestsModel
    {
        [JsonProperty("StatusUpdateTime")]
        public DateTime? StatusUpdateTime { get; set; }

        [JsonProperty("StatusUpdateBy")]
        public TimeOffRequestUpdatedBy StatusUpdateBy { get; set; }
        [JsonProperty("DateRangeFormatted")]
        public string DateRangeFormatted { get; set; }

        [JsonProperty("HoursFormatted")]
        public string HoursFormatted { get; set; }

        [JsonProperty("StatusFormatted")]
        public string StatusFormatted { get; set; }

        [JsonProperty("TimeOffRequestId")]
        public string TimeOffRequestId { get; set; }
        [JsonProperty("BenefitCode")]
        public string BenefitCode { get; set; }
        [JsonProperty("BenefitId")]
        public string BenefitId { get; set; }

        public string BenefitCodeFormatted
        {
            get
            {
                // When the server sent no code, BenefitCode is filled from BenefitId on first
                // read, then kept.
                if (string.IsNullOrEmpty(BenefitCode))
                {
                    BenefitCode = Helpers.BenefitCodeHelper.GetBenefitCode(BenefitId);
                }

                return BenefitCode;
            }
        }

        [JsonProperty("StatusCode")]
        public string StatusCode { get; set; }

        [JsonProperty("CreateDate")]
        public DateTime CreateDate { get; set; }

        [JsonProperty("FromDate")]
        public DateTime FromDate { get; set; }

        [JsonProperty("ToDate")]
        public DateTime ToDate { get; set; }
        [JsonProperty("TotalHours")]
        public decimal TotalHours { get; set; }
    }

    public class TimeOffRequestUpdatedBy
    {
        [JsonProperty("FirstName")]
        public string FirstName { get; set; }

        [JsonProperty("LastName")]
        public string LastName { get; set; }
        [JsonProperty("MiddleName")]
        public string MiddleName { get; set; }
    }

    /// <summary>
    /// An error body whose status is an int; Source maps string keys to string values.
    /// </summary>
    public class TimeOffErrorMessage
    {
        [JsonProperty("correlationId")]
        public string CorrelationId { get; set; }

        [JsonProperty("status")]
        public int StatusCode { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("detail")]
        public string Detail { get; set; }

        [JsonProperty("source")]
        public Dictionary<string, string> Source { get; set; }
    }
}
