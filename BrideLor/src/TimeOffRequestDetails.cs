/*
 * Maps one time-off request from JSON and adds read-only properties for the views to bind to.
 * These include status flags taken from the Status string, formatted hour texts, and a benefit
 * code that falls back to a lookup by BenefitId. Comments and CommentChain are two separate lists
 * of the same comment type.
 */
using System;
using System.Collections.Generic;
using BrideLor.Helpers;
using BrideLor.Models.Calendar;
using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// Details of one time-off request, as the employee or the manager sees it.
    /// </summary>
    public class TimeOffRequestDetails
    {
        [JsonProperty("timeOffRequestId")]
        public string TimeOffRequestId { get; set; }

        [JsonProperty("employeeName")]
        public string EmployeeName { get; set; }

        [JsonProperty("benefitCode")]
        public string BenefitCode { get; set; }

        [JsonProperty("benefitId")]
        public string BenefitId { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("statusUpdateDate")]
        public DateTime? StatusUpdateDate { get; set; }

        [JsonProperty("totalHours")]
        public decimal TotalHours { get; set; }

        [JsonProperty("totalMinutes")]
        public int TotalMinutes { get; set; }

        [JsonProperty("availableHours")]
        public decimal AvailableHours { get; set; }

        [JsonProperty("isScheduleClashing")]
        public bool IsScheduleClashing { get; set; }

        [JsonProperty("days")]
        public List<TimeOffDay> Days { get; set; }

        [JsonProperty("comments")]
        public TimeOffComment[] Comments { get; set; }

        [JsonProperty("commentChain")]
        public List<TimeOffComment> CommentChain { get; set; }

        [JsonProperty("overlaps")]
        public List<OverlappingTimeOffDetails> Overlaps { get; set; }

        [JsonProperty("schedules")]
        public List<ScheduleModel> Schedules { get; set; }

        public string BenefitCodeFormatted
        {
            get
            {
                // The first read with BenefitCode empty fills it from BenefitId, so this getter
                // writes to BenefitCode and later reads skip the lookup. If the lookup returns
                // null or empty, every read tries again.
                if (string.IsNullOrEmpty(BenefitCode))
                {
                    BenefitCode = BenefitCodeHelper.GetBenefitCode(BenefitId);
                }

                return BenefitCode;
            }
        }

        /// <summary>
        /// These are exact, case-sensitive comparisons. Any other value, such as "pending" or null,
        /// makes all three flags false.
        /// </summary>
        public bool IsStatusPending => Status == "Pending";

        public bool IsStatusApproved => Status == "Approved";

        public bool IsStatusDenied => Status == "Denied";

        public bool IsStatusPendingOrApproved => IsStatusPending || IsStatusApproved;

        /// <summary>
        /// Example: TotalHours 7.5 and TotalMinutes 5 give "7.5 hrs :05 mins".
        /// </summary>
        public string TotalHoursFormatted => $"{TotalHours:0.##} hrs :{TotalMinutes:00} mins";

        /// <summary>
        /// Example: AvailableHours 40 gives "40 hrs", and 12.5 gives "12.5 hrs"; trailing zeros are
        /// dropped.
        /// </summary>
        public string AvailableHoursFormatted => $"{AvailableHours:0.##} hrs";

        /// <summary>
        /// The balance left once this request is taken.
        /// </summary>
        public string NewHoursFormatted => $"{AvailableHours - TotalHours - TotalMinutes / 60m:0.##} hrs";
    }
}
