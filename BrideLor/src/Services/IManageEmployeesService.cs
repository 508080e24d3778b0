/*
 * Declares the Refit request contracts for the employee records a manager works with: the team and
 * client-wide lists, a profile, manager access, timecard review details and search. Refit builds
 * the client from the attributes. It fills each {name} route segment from the parameter with that
 * name, ignoring case, and appends any other parameter to the query string.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using BrideLor.Models.ManagerDashboard;
using Refit;

namespace BrideLor.Services
{
    public interface IManageEmployeesService
    {
        /// <summary>
        /// page has no route placeholder, so Refit sends it as a query parameter. The raw response
        /// comes back whatever its status, and the caller reads the body.
        /// </summary>
        [Get("/api/employeeservice/api/v1/clients/{clientId}/employee/{employeeUid}/employees")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<HttpResponseMessage> GetMyTeam(int clientId, long employeeUid, int page);

        [Get("/api/employeeservice/api/v1/clients/{clientId}/employees")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<HttpResponseMessage> GetEmployees(int clientId, int page);

        [Get("/api/employeeservice/api/v1/clients/{clientId}/employee/{employeeUid}/profile")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<HttpResponseMessage> GetManageEmployeeProfileAsync(string clientId, string employeeUid);

        /// <summary>
        /// On this GET the ManageEmployeeAccess object is not in the route, so Refit writes its
        /// properties into the query string.
        /// </summary>
        [Get("/api/employeeservice/api/v1/clients/{clientId}/employees/{employeeUid}/manageraccess")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<HttpResponseMessage> GetManagerAccessForEmployeeAsync(int clientId, long employeeUid, ManageEmployeeAccess manageEmployeeAccess);

        [Get("/api/timecardservice/api/v1/clients/{clientId}/employees/{employeeId}/managerreview")]
        [QueryUriFormat(UriFormat.Unescaped)]
        IObservable<EmployeePayPeriodReviewDetails> GetTimeCardApprovalDetailsForEmployee(int clientId, long employeeId);

        /// <summary>
        /// The refresh POST carries no body; the route alone identifies the employee.
        /// </summary>
        [Post("/api/timecardservice/api/v1/clients/{clientId}/employees/{employeeId}/reviewrefresh")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<HttpResponseMessage> RefreshTimeCardApprovalDetailsForEmployee(int clientId, long employeeId);

        /// <summary>
        /// tenantId fills the query placeholder and the search parameters are serialized into the
        /// body. Refit deserializes the result list and throws on a non-success status.
        /// </summary>
        [Post("/api/employeeservice/api/v1/clients/{clientId}/employeesearch?tenantId={tenantId}")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<List<MyTeamSearchResultsModel>> SearchEmployeeProfiles(int clientId, Guid tenantId, [Body(BodySerializationMethod.Serialized)]EmployeeSearchParams searchparams);
    }
}
