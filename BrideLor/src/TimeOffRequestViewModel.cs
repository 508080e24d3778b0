/*
 * Holds the data for a new time-off request and posts it through the time-off service. The
 * constructor reads the current user's permissions from Util.Instance to decide the TOD and
 * management modes, and it starts with an empty day list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BrideLor.Models.TimeOff;
using BrideLor.Services.Factory;
using Xamarin.Forms;
using System.Net.Http;

namespace BrideLor
{
	public class TimeOffRequestViewModel
	{
		#region Members

		public NewTimeOffRequestV1 TimeOffRequest { get; set; }
		public List<DateTime> TimeOffDays { get; set; }
		public bool IsTOD { get; set; }
		public bool IsTimeOffManagement { get; set; }

		#endregion

		#region Constructors

		public TimeOffRequestViewModel()
		{
			IsTOD = Util.Instance.AccessPermissions.HasRTOTod;
			// Management mode needs both the perform and the create permission.
			IsTimeOffManagement = Util.Instance.AccessPermissions.HasRTOPerform && Util.Instance.AccessPermissions.HasCreateTimeOffRequest;
			TimeOffDays = new List<DateTime>();
		}

		#endregion

		public async Task<HttpResponseMessage> SubmitTimeOffRequest()
		{
			// TimeOffRequest must be set before this call, because the constructor leaves it null.
			return await ServiceFactory.CreateTimeOffService().PostTimeOffRequest(TimeOffRequest);
		}
	}
}
