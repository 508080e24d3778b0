/*
 * A list of time-off requests sharing one status code, with display fields for the group's label,
 * count and toggle icon.
 */
using System.Collections.Generic;

namespace BrideLor.Models.ManageTimeOff
{
	public class GroupedManageTimeOffRequests : List<ManageTimeOffRequest>
	{
		public GroupedManageTimeOffRequests(string statusCode)
		{
			GroupStatusCode = statusCode;
		}

		public string GroupStatusCode { get; set; }
		public string GroupStatus { get; set; }
		public int GroupCount { get; set; }
		public string ToggleImage { get; set; } = "chevron_down";
		
	}
}
