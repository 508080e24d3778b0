/*
 * Refit client that returns an employee's year-to-date pay detail.
 */
using BrideLor.Models;
using Refit;
using System.Threading.Tasks;

namespace BrideLor.Services
{
	public interface IPayYtdCompensationService
	{
		/// <summary>
		/// checkDate is not in the template, so Refit adds it as a query parameter next to
		/// action=6.
		/// </summary>
		[Get("/mobilepayrollservice/api/v3/paydetails/clients/{clientId}/employees/{empUid}/yeartodate?action=6")]
		Task<PayDetail> GetYearToDateHistory(int clientId, long empUid, string checkDate);
	}
}
