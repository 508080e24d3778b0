/*
 * Refit client for time off: accrual balances, an employee's requests and their details, creating,
 * updating, deleting and cancelling requests, and a manager's queue of requests with status
 * updates. Several reads have both an observable and a Task form, and some take a cacheAction
 * value that is sent as the action query parameter. Write calls return the raw
 * HttpResponseMessage, so callers read the status and body themselves instead of catching
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using BrideLor.Models.ManageTimeOff;
using BrideLor.Models.TimeOff;
using Refit;

namespace BrideLor.Services
{
	/// <summary>
	/// Declared on the interface, so Refit adds this Authorization header to every request below.
	/// </summary>
	[Headers("Authorization: Bearer")]
	public interface ITimeOffService
	{
		[Get("/mobiletimeservice/api/v2/absencemanagement/clients/{clientId}/employees/{empUid}/benefitHoursBalances")]
		Task<TimeOffAccrualModel> GetTimeOffAccrualBalances(int clientId, long empUid);
		
		/// <summary>
		/// cacheAction defaults to 6 and is sent as action; the plain version above sends no action
		/// parameter.
		/// </summary>
		[Get("/mobiletimeservice/api/v2/absencemanagement/clients/{clientId}/employees/{empUid}/benefitHoursBalances?action={cacheAction}")]
		IObservable<TimeOffAccrualModel> GetTimeOffAccrualBalancesObservable(int clientId, long empUid, int cacheAction = 6);

		[Get("/mobiletimeservice/api/v2/absencemanagement/clients/{clientId}/employees/{empUid}/timeOffRequests")]
		IObservable<List<TimeOffRequestsModel>> RetrieveTimeOffRequests(int clientId, long empUid);
		
		[Get("/mobiletimeservice/api/v2/absencemanagement/clients/{clientId}/employees/{empUid}/timeOffRequests?action={cacheAction}")]
		IObservable<List<TimeOffRequestsModel>> RetrieveTimeOffRequestsNoCache(int clientId, long empUid, int cacheAction);

		[Get("/mobiletimeservice/api/v2/absencemanagement/clients/{clientId}/employees/{empUid}/timeOffRequests?action={cacheAction}")]
		Task<List<TimeOffRequestsModel>> RetrieveAwaitableTimeOffRequestsNoCache(int clientId, long empUid, int cacheAction);

		/// <summary>
		/// timeOffRequestId is a string path segment, and hasSchedule is sent as a query value.
		/// </summary>
		[Get("/mobiletimeservice/api/v3/absencemanagement/timeOffRequests/{timeOffRequestId}/clients/{clientId}/employees/{empUid}?hasSchedule={hasSchedule}")]
		Task<TimeOffRequestDetails> GetNewTimeOffRequestDetails(string timeOffRequestId, int clientId, long empUid, bool hasSchedule);

		[Get("/mobiletimeservice/api/v3/absencemanagement/timeOffRequests/{timeOffRequestId}/clients/{clientId}/employees/{empUid}?hasSchedule={hasSchedule}")]
		IObservable<TimeOffRequestDetails> GetNewTimeOffRequestDetailsObservable(string timeOffRequestId, int clientId, long empUid, bool hasSchedule);

		[Post("/mobiletimeservice/api/v2/absencemanagement/timeOffRequests")]
		Task<HttpResponseMessage> PostTimeOffRequest([Body] NewTimeOffRequestV1 request);

		/// <summary>
		/// v3 create call: isNewAccrualsUser goes in the query and the request model in the body.
		/// The v2 PostTimeOffRequest above takes the older model with no flag.
		/// </summary>
		[Post("/mobiletimeservice/api/v3/absencemanagement/timeOffRequests?IsNewAccrualsUser={isNewAccrualsUser}")]
		Task<HttpResponseMessage> PostNewTimeOffRequest(bool isNewAccrualsUser, [Body] NewTimeOffRequest request);

		[Put("/mobiletimeservice/api/v3/absencemanagement/timeOffRequests/update?IsNewAccrualsUser={isNewAccrualsUser}")]
		Task<HttpResponseMessage> UpdateNewTimeOffRequest(bool isNewAccrualsUser, [Body] UpdatedTimeOffRequest request);

		[Delete("/mobiletimeservice/api/v2/absencemanagement/clients/{clientId}/employees/{empUid}/timeOffRequests/{timeOffRequestId}")]
		Task<HttpResponseMessage> DeleteTimeOffRequest(int clientId, long empUid, string timeOffRequestId);

		/// <summary>
		/// PATCH with the update model in the body; UpdateManageTimeOffRequestStatus below sends
		/// the same model type to a v3 path.
		/// </summary>
		[Patch("/mobiletimeservice/api/v2/absencemanagement/cancelapprovedtimeoffrequest")]
		Task<HttpResponseMessage> CancelApprovedTimeOffRequest([Body] UpdateTimeOffRequestModel request);

		[Get("/mobiletimeservice/api/v2/absencemanagement/clients/{clientId}/getmanagetimeoffrequests")]
		IObservable<List<ManageTimeOffRequest>> GetManagerTimeOffRequests(int clientId);
		
		[Get("/mobiletimeservice/api/v2/absencemanagement/clients/{clientId}/getmanagetimeoffrequests?action={cacheAction}")]
		Task<List<ManageTimeOffRequest>> GetManagerTimeOffRequestsNoCache(int clientId, int cacheAction);

		/// <summary>
		/// Uses POST so the request parameters can travel in the body, but still returns a cold
		/// observable that sends only on subscription.
		/// </summary>
		[Post("/mobiletimeservice/api/v3/absencemanagement/getmanagetimeOffRequestdetails")]
		IObservable<TimeOffRequestDetails> GetNewManageTimeOffRequestDetails([Body] TimeOffRequestParams timeOffRequestParams);

		[Patch("/mobiletimeservice/api/v3/absencemanagement/updatemanagetimeoffrequeststatus")]
		Task<HttpResponseMessage> UpdateManageTimeOffRequestStatus([Body] UpdateTimeOffRequestModel request);
	}
}
