/*
 * Refit client for two permission checks, punching and requesting time off. employeeId is sent as
 * a query value, and the raw response is returned for the caller to interpret.
 */
using Refit;
using System.Net.Http;
using System.Threading.Tasks;

namespace BrideLor.Services {
    public interface IFeatureCheckService {

        [Get("/mobiletimepunchservice/api/v1/features/IsPunchAllowed?employeeId={employeeId}")]
        Task<HttpResponseMessage> IsPunchAllowed(string employeeId);

        [Get("/mobiletimepunchservice/api/v1/features/IsRequestTimeOffAllowed?employeeId={employeeId}")]
        Task<HttpResponseMessage> IsRequestTimeOffAllowed(string employeeId);

    }
}
