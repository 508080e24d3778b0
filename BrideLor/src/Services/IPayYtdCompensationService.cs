/*
 * Declares one Refit GET that deserializes an employee's year-to-date earnings detail as of a
 * check date passed as query text.
 */
using System.Threading.Tasks;
using BrideLor.Models;
using Refit;

namespace BrideLor.Services
{
    public interface IPayYtdCompensationService
    {
        [Get("/api/paycompensationservice/api/v1/clients/{clientId}/employee/{empUid}/ytdearningsdetail?checkDate={checkDate}")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<PayDetail> GetYearToDateHistory(int clientId, long empUid, string checkDate);
    }
}
