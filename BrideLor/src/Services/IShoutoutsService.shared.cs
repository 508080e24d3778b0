/*
 * Refit client for company shoutouts: saving company settings, paging shoutouts by filter,
 * deleting and posting shoutouts, and listing active tags.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using BrideLor.Models;
using Refit;

namespace BrideLor.Services
{
	public interface IShoutoutsService
	{
		[Post("/mobilecompanyservice/api/v1/settings/upsertsettings")]
		Task<HttpResponseMessage> UpsertCompanySettings([Body] CompanySettings settings);

		/// <summary>
		/// The defaults ask for page 1 of 100 with filter "company", and action=6 is fixed in the
		/// URL for every call. The Task version below shares this URL.
		/// </summary>
		[Get("/mobilecompanyservice/api/v1/shoutouts/companies/{companyId}/getshoutouts?pageSize={pageSize}&pageNumber={pageNumber}&filter={filter}&action=6")]
		IObservable<List<Shoutout>> GetShoutouts(int companyId, int pageNumber = 1, string filter = "company", int pageSize = 100);

		[Get("/mobilecompanyservice/api/v1/shoutouts/companies/{companyId}/getshoutouts?pageSize={pageSize}&pageNumber={pageNumber}&filter={filter}&action=6")]
		Task<List<Shoutout>> GetShoutoutsTask(int companyId, int pageNumber = 1, string filter = "company", int pageSize = 100);

		/// <summary>
		/// Returns the raw response, so a failed delete does not throw and the caller must check
		/// the status.
		/// </summary>
		[Delete("/mobilecompanyservice/api/v1/shoutouts/companies/{companyId}/delete/{shoutoutId}")]
		Task<HttpResponseMessage> RemoveShoutout(int companyId, Guid shoutoutId);

		[Get("/mobilecompanyservice/api/v1/tags/activetags")]
		IObservable<List<ShoutoutTag>> GetTags();

		[Post("/mobilecompanyservice/api/v1/shoutouts/companies/{companyId}/postshoutout")]
		Task<HttpResponseMessage> PostShoutout(int companyId, [Body] Shoutout shoutout);
	}
}
