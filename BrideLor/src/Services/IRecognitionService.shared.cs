/*
 * Refit client for the recognition backend: auth tokens, employee profiles, badges, employee
 * search, and creating, deleting and listing recognitions. Several endpoints are declared twice on
 * one URL, once as a cold IObservable that requests on subscription and once as a Task, so callers
 * can use either style.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using BrideLor.Models.Recognition;
using Refit;

namespace BrideLor.Services
{
	public interface IRecognitionService
	{
		/// <summary>
		/// Uses the same URL as GetAuthTokenAsync; this one deserializes the body, while the other
		/// returns the raw response for the caller to inspect.
		/// </summary>
		[Get("/mobilerecognitionservice/api/v1/token/client/{clientId}/employee/{employeeUid}/getauthtoken")]
		IObservable<AuthTokenResponseModel> GetAuthToken(int clientId, long employeeUid);

		[Get("/mobilerecognitionservice/api/v1/token/client/{clientId}/employee/{employeeUid}/getauthtoken")]
		Task<HttpResponseMessage> GetAuthTokenAsync(int clientId, long employeeUid);

		[Get("/mobilerecognitionservice/api/v1/employees/employeeprofile/{clientId}/{employeeUid}")]
		Task<HttpResponseMessage> GetEmployeeProfile(int clientId, long employeeUid);

		[Get("/mobilerecognitionservice/api/v1/badges/getbadges")]
		IObservable<RecognitionPaginatedResult<Badge>> GetBadges();

		[Get("/mobilerecognitionservice/api/v1/employees/searchemployees?search={searchText}&exclude={employeeId}")]
		IObservable<RecognitionPaginatedResult<UserProfile>> GetEmployees(string searchText, int employeeId);

		[Post("/mobilerecognitionservice/api/v1/recognitions/createrecognition")]
		Task<HttpResponseMessage> CreateRecognition([Body] PostRecognitionModel recognition);

		[Delete("/mobilerecognitionservice/api/v1/recognitions/deleterecognition/{recognitionId}")]
		Task<HttpResponseMessage> DeleteRecognition(int recognitionId);

		/// <summary>
		/// limit, offset, recipient and user_context are not in the URL template, so Refit appends
		/// them as query parameters and leaves out the null ones. The defaults fetch the first 50
		/// items.
		/// </summary>
		[Get("/mobilerecognitionservice/api/v1/recognitions/getrecognitions")]
		IObservable<RecognitionPaginatedResult<RecognitionModel>> GetAllRecognitions(int limit = 50, int offset = 0, int? recipient = null, int? user_context = null);

		[Get("/mobilerecognitionservice/api/v1/recognitions/getrecognitions")]
		Task<RecognitionPaginatedResult<RecognitionModel>> GetAllRecognitionsTask(int limit = 50, int offset = 0, int? recipient = null, int? user_context = null);
	}
}
