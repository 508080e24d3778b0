/*
 * Carries five boolean permission flags for a manager's employee-related features, each mapped by
 * Newtonsoft.Json to a JSON property of the same name.
 */
using Newtonsoft.Json;

namespace BrideLor
{
	public class ManageEmployeeAccess
	{
		[JsonProperty("HasApproveTimeOff")]
		public bool HasApproveTimeOff { get; set; }
		[JsonProperty("HasManageMyTeam")]
		public bool HasManageMyTeam { get; set; }
        [JsonProperty("HasManageEmployees")]
        public bool HasManageEmployees { get; set; }
        [JsonProperty("HasApproveTimeCard")]
        public bool HasApproveTimeCard { get; set; }
		[JsonProperty("HasManageImmunization")]
		public bool HasManageImmunization { get; set; }

	}

}
