/*
 * Refit client for manager time-card work. It covers missed-punch approval, exception
 * acknowledgement, day, period and daily views, approval summaries and earning codes, and it adds,
 * edits or deletes punches and hours. Changes to punches and hours send their model as the request
 * body, even for DELETE, so the body rather than the URL identifies the record. Reads mostly
 * return observables of typed models, and changes return raw responses that the caller must check
 * for success.
 */
using BrideLor.Models.ManagerDashboard;
using Refit;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace BrideLor.Services
{
    public interface IManageTimeCardService
    {
        /// <summary>
        /// Denying a missed punch is a DELETE that carries the punch in its body; approving it,
        /// below, is a PUT with the same model.
        /// </summary>
        [Delete("/mobiletimeservice/api/v2/DenyMissedPunch")]
        Task<HttpResponseMessage> DenyMissedPunch([Body]PunchData punchData);

        [Put("/mobiletimeservice/api/v2/ApproveMissedPunch")]
        Task<HttpResponseMessage> ApproveMissedPunch([Body]PunchData punchData);

        /// <summary>
        /// clientId goes in the path, and the chosen exception occurrence goes in the body.
        /// </summary>
        [Put ("/mobiletimeservice/api/v2/acknowledgetimecardexception/{clientId}")]
        Task<HttpResponseMessage> AcknowledgeException(int clientId, [Body] TimeCardExceptionOccurrence selectedException);

        /// <summary>
        /// date is passed as a preformatted string, while startDate and endDate are DateTime values
        /// that Refit formats into the query string.
        /// </summary>
        [Get("/mobiletimeservice/api/v2/clients/{clientId}/employees/{employeeUId}/gettimecardday?date={date}&startDate={startDate}&endDate={endDate}&action=6")]
        Task<HttpResponseMessage> GetTimeCardDay(int clientId, long employeeUid, string date, DateTime startDate, DateTime endDate);

        [Get("/mobiletimeservice/api/v2/time/clients/{clientId}/employees/{employeeId}/timecardsummary")]
        IObservable<TimeCardSummary> GetEmployeeTimeCardSummary(int clientId, long employeeId);

        /// <summary>
        /// payPeriod has no placeholder in the route, so Refit appends it to the query string after
        /// action=6.
        /// </summary>
        [Get("/mobiletimeservice/api/v2/time/clients/{clientId}/employees/{employeeId}/payperiodtimecard?action=6")]
        IObservable<TimeCardPayPeriodHourSummary> GetEmployeeTimeCardForPeriod(int clientId, long employeeId, string payPeriod);

        /// <summary>
        /// timeCardDate has no placeholder either, so Refit appends it to the query string the same
        /// way.
        /// </summary>
        [Get("/mobiletimeservice/api/v2/time/clients/{clientId}/employees/{employeeId}/dailytimecarddetail?action=6")]
        IObservable<TimeCardDetails> GetEmployeeDailyTimeCard(int clientId, long employeeId, string timeCardDate);

        [Get("/mobiletimeservice/api/v2/time/clients/{clientId}/employees/{employeeId}/timecardapprovalsummary")]
        IObservable<TimeCardApprovalSummary> GetEmployeeTimecardApprovalSummary(int clientId, long employeeId);

        /// <summary>
        /// Approval identifies what it approves only through the request body; the route carries no
        /// ids.
        /// </summary>
        [Post("/mobiletimeservice/api/v2/time/timecardapproval")]
        Task<HttpResponseMessage> PostTimeCardApproval([Body]TimeCardApprovalRequest request);

        [Get("/mobiletimeservice/api/v2/clients/{clientId}/payperiodreview?action=6")]
        IObservable<PayPeriodReviewModel> GetTimeCardApprovals(int clientId);

        /// <summary>
        /// The policy id is a nullable Guid, while the exception id is always a Guid value; both go
        /// into path segments.
        /// </summary>
        [Get("/mobiletimeservice/api/v2/clients/{clientId}/timecardexceptionreasoncodes/{timeCardExceptionPolicyId}/{timeCardExceptionId}")]
        Task<HttpResponseMessage> GetReasonCodesForException(int clientId, Guid? timeCardExceptionPolicyId, Guid timeCardExceptionId);

        [Post("/mobiletimeservice/api/v2/ManagerAddPunch")]
        Task<HttpResponseMessage> ManagerAddPunch([Body]PunchData punchData);

        [Post("/mobiletimeservice/api/v2/ManagerAddHours")]
        Task<HttpResponseMessage> ManagerAddHours([Body]AddHourPayLoad hoursData);

        /// <summary>
        /// Edits and deletes of punches take a PunchPair, whereas adding a punch takes a single
        /// PunchData.
        /// </summary>
        [Put("/mobiletimeservice/api/v2/ManagerEditPunch")]
        Task<HttpResponseMessage> ManagerEditPunch([Body] PunchPair punchData);

        /// <summary>
        /// Edits and deletes of hours take an Hour, whereas adding hours takes an AddHourPayLoad.
        /// </summary>
        [Put("/mobiletimeservice/api/v2/ManagerEditHours")]
        Task<HttpResponseMessage> ManagerEditHours([Body] Hour hoursData);

        [Delete("/mobiletimeservice/api/v2/ManagerDeletePunch")]
        Task<HttpResponseMessage> ManagerDeletePunch([Body] PunchPair punchData);

        [Delete("/mobiletimeservice/api/v2/ManagerDeleteHours")]
        Task<HttpResponseMessage> ManagerDeleteHours([Body] Hour hoursData);

        /// <summary>
        /// Streams the client's earning codes as a list.
        /// </summary>
        [Get("/mobiletimeservice/api/v2/clients/{clientId}/clientearningcodes")]
        IObservable<List<ClientEarningCode>> GetClientEarningCodes(int clientId);
    }
}
