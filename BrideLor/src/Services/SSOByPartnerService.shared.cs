/*
 * Refit client that looks up single sign-on details by partner name and returns the raw response.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Refit;

namespace BrideLor.Services
{
	public interface ISSOByPartnerService
	{
		[Get("/mobileinfrastructureservice/api/v2_2/GetSSOByPartner?partnerName={partner}")]
		Task<HttpResponseMessage> GetSSOByPartner(string partner);
	}
}
