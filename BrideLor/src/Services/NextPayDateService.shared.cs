/*
 * Refit client for the next pay date and for earned-wage redirect information; here the client and
 * employee IDs are strings placed in the path.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using BrideLor.Models;
using Refit;

namespace BrideLor.Services
{
	public interface INextPayDateService
	{
		[Get("/mobilepayrollservice/api/v3/NextPayDate/clients/{clientId}/employees/{empUid}")]
		Task<NextPayDate> GetNextPayDateAsync(string clientId, string empUid);

		[Get("/mobilepayrollservice/api/v3/NextPayDate/clients/{clientId}/employees/{empUid}")]
		IObservable<NextPayDate> GetNextPayDateObservable(string clientId, string empUid);

		/// <summary>
		/// Uses the same endpoint as the Task below, but this observable yields the raw response
		/// instead of a parsed EarnedWagesResponseModel.
		/// </summary>
		[Post("/mobileinfrastructureservice/api/v3/GetPayActivRedirectInformation")]
		IObservable<HttpResponseMessage> GetPayActivInformation([Body] EarnedWagesRequestModel requestModel);

		[Post("/mobileinfrastructureservice/api/v3/GetPayActivRedirectInformation")]
		Task<EarnedWagesResponseModel> GetPayActivInformationTask([Body] EarnedWagesRequestModel requestModel);
	}
}
