/*
 * Refit client for manager views of employees. It covers paged team and employee lists, a single
 * profile, an employee-access check, pay-period review and a search. The review is offered both as
 * an observable model and as a raw task on the same route. Search deserializes straight into
 * result models, while the other calls return raw responses for the caller to check.
 */
using BrideLor.Models.ManagerDashboard;
using Refit;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace BrideLor.Services
{
	public interface IManageEmployeesService
	{
        /// <summary>
        /// page fills the query placeholder, so each call returns a single page of the team.
        /// </summary>
        [Get("/mobilehrservice/api/v2/clients/{clientId}/employees/{employeeUid}/myteam?page={page}")]
        Task<HttpResponseMessage> GetMyTeam(int clientId, long employeeUid, int page);

        [Get("/mobilehrservice/api/v2/clients/{clientId}/employees?page={page}")]
        Task<HttpResponseMessage> GetEmployees(int clientId, int page);

        [Get("/mobilehrservice/api/v2/clients/{clientId}/employees/{employeeUid}/manageemployeeprofile")]
        Task<HttpResponseMessage> GetManageEmployeeProfileAsync(string clientId, string employeeUid);

        /// <summary>
        /// POST whose ids travel in the query string, while the access details to check go in the
        /// JSON body.
        /// </summary>
        [Post("/mobileinfrastructureservice/api/v2_2/HasEmployeeAccess?clientId={clientId}&employeeUId={employeeUid}")]
        Task<HttpResponseMessage> GetManagerAccessForEmployeeAsync(int clientId, long employeeUid, [Body]ManageEmployeeAccess manageEmployeeAccess);

        [Get("/mobiletimeservice/api/v2/clients/{clientId}/employees/{employeeId}/employeepayperiodreview")]
        IObservable<EmployeePayPeriodReviewDetails> GetTimeCardApprovalDetailsForEmployee(int clientId, long employeeId);

        /// <summary>
        /// Same route as the observable above, but it returns the raw response so the caller can
        /// refresh and parse it itself.
        /// </summary>
        [Get("/mobiletimeservice/api/v2/clients/{clientId}/employees/{employeeId}/employeepayperiodreview")]
        Task<HttpResponseMessage> RefreshTimeCardApprovalDetailsForEmployee(int clientId, long employeeId);

        /// <summary>
        /// tenantId is a Guid in the path, while the search criteria travel in the body.
        /// </summary>
        [Post("/mobilehrservice/api/v2/clients/{clientId}/tenants/{tenantId}/employeesearch")]
        Task<List<MyTeamSearchResultsModel>> SearchEmployeeProfiles(int clientId, Guid tenantId, [Body] EmployeeSearchParams searchparams);
    }
}
