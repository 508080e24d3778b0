/*
 * Holds one team member's record as read from JSON, with Newtonsoft attributes mapping the JSON
 * keys onto the properties, plus computed display strings for a team list. Name, hire-date and
 * picture texts are derived from the stored fields, while the pending time-off label reads shared
 * state from Util.Instance: the current dashboard view, the approve-time-off permission and the
 * loaded request list. Reading that label also sets HasPendingTimeOff, so the flag reflects a
 * count only after the label has been read.
 */
using System;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using BrideLor.Services;
using BrideLor.ViewModels.ManagerDashboard;

namespace BrideLor
{
	public class MyTeamModel
	{
		[JsonProperty("id")]
		public string EmployeeId { get; set; }

		[JsonProperty("personId")]
		public string PersonId { get; set; }

		[JsonProperty("tenantId")]
		public string TenantId { get; set; }

		[JsonProperty("employeeUid")]
		public long EmployeeUid { get; set; }

		[JsonProperty("clientId")]
		public int ClientId { get; set; }

		[JsonProperty("employeeNumber")]
		public int EmployeeNumber { get; set; }

		[JsonProperty("person")]
		public PersonInfo Person { get; set; }

		[JsonProperty("workEmail")]
		public string WorkEmail { get; set; }

		[JsonProperty("jobTitle")]
		public string JobTitle { get; set; }

		[JsonProperty("hiredate")]
		public DateTime? Hiredate { get; set; }

		[JsonProperty("workAnniversaryDay")]
		public string WorkAnniversaryDay { get; set; }

        [JsonProperty("profilePicture")]
        public string ProfilePicture { get; set; }

        /// <summary>
        /// Only null falls back to the placeholder; an empty string is passed through unchanged.
        /// </summary>
        public string ProfilePictureFormatted => ProfilePicture != null ? ProfilePicture : "profile_placeholder";

        /// <summary>
        /// Each name part is trimmed, and a null part becomes empty text, so "Ann " and " Lee" give
        /// "Ann Lee".
        /// </summary>
        public string NameFormatted => string.Format("{0} {1}", Person.FirstName?.Trim(), Person.LastName?.Trim());

		/// <summary>
		/// The month abbreviation follows the app's language culture, and the lead-in text comes
		/// from resources; with no hire date the result is empty.
		/// </summary>
		public string EmployedSinceFormatted => !Hiredate.HasValue ? string.Empty : 
            string.Format("{0} {1}", ResourceHandler.GetPropertyValue("lblEmployedSince"),
                      Hiredate.Value.ToString("MMM dd, yyyy", new CultureInfo(BrideLorMainApp.Language)));
	    
        /// <summary>
        /// Recomputed on every read, so it tracks changes to the shared request list.
        /// </summary>
        public string PendingTimeOffRequests => GetPendingTimeOffRequests();
        public bool HasPendingTimeOff { get; set; }

		private string GetPendingTimeOffRequests()
		{
			// All three conditions must hold; otherwise the method falls through to "0".
			if (Util.Instance.ManagerDashboardCurrentlyViewing == CurrentlyViewing.MyTeam
			    && Util.Instance.AccessPermissions.HasApproveTimeOff
			    && Util.Instance.ManageTimeOffRequests != null)
			{
				// Matches by comparing the request's EmployeeId, turned into a string, with this
				// model's string id, and counts only the exact status "Pending".
				var pendingRequestsCount = Util.Instance.ManageTimeOffRequests.Count(r => r.EmployeeId.ToString() == EmployeeId && r.StatusCode == "Pending");
				if (pendingRequestsCount > 0)
				{
					// This branch only ever sets the flag to true; a later read that finds no
					// pending requests leaves it unchanged.
					HasPendingTimeOff = true;
					// A count of 1 picks the singular resource and anything above 1 the plural, so
					// 3 gives "3 " plus the plural text.
					var requestsString = pendingRequestsCount > 1 ? ResourceHandler.GetControlValue("PendingTimeOffRequests") : ResourceHandler.GetControlValue("PendingTimeOffRequest");
					return string.Format("{0} {1}", pendingRequestsCount, requestsString);
				}
			}

			return "0";
		}
    }

    public class PersonInfo
    {
        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("middleName")]
        public string MiddleName { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("birthday")]
        public string Birthday { get; set; }

        [JsonProperty("birthdate")]
        public DateTime? Birthdate { get; set; }
    }
}
