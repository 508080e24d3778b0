/*
 * Declares the Refit contracts for manager timecard work: reading summaries, daily and pay-period
 * timecards and approval queues, and posting punch, hours, exception and approval changes. Methods
 * that return HttpResponseMessage hand back the raw reply whatever its status. Typed Task results
 * are deserialized, and IObservable results send the request when they are subscribed to. Route
 * placeholders match parameters ignoring case, so {startdate} binds startDate.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using BrideLor.Models.ManagerDashboard;
using Refit;

namespace BrideLor.Services
{
    public interface IManageTimeCardService
    {
        /// <summary>
        /// Deny and approve take the same PunchData payload and differ only in their route.
        /// </summary>
        [Post("/api/timecardservice/api/v1/punch/deny")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<HttpResponseMessage> DenyMissedPunch(PunchData punchData);

        [Post("/api/timecardservice/api/v1/punch/approve")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<HttpResponseMessage> ApproveMissedPunch(PunchData punchData);

        [Post("/api/timecardservice/api/v1/clients/{clientId}/exception/acknowledge")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<HttpResponseMessage> AcknowledgeException(int clientId, TimeCardExceptionOccurrence selectedException);

        /// <summary>
        /// date fills a route segment, while startDate and endDate fill the query, unescaped
        /// because of the QueryUriFormat setting.
        /// </summary>
        [Get("/api/timecardservice/api/v1/clients/{clientId}/employees/{employeeUid}/timecards/{date}?startDate={startdate}&endDate={endDate}")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<HttpResponseMessage> GetTimeCardDay(int clientId, long employeeUid, string date, DateTime startDate, DateTime endDate);

        [Get("/api/timecardservice/api/v1/clients/{clientId}/employees/{employeeId}/timecard")]
        [QueryUriFormat(UriFormat.Unescaped)]
        IObservable<TimeCardSummary> GetEmployeeTimeCardSummary(int clientId, long employeeId);

        /// <summary>
        /// payPeriod is plain text written into the query unescaped, so the caller must supply it
        /// in the form the server expects.
        /// </summary>
        [Get("/api/timecardservice/api/v1/clients/{clientId}/employees/{employeeId}/timecard?payPeriod={payperiod}")]
        [QueryUriFormat(UriFormat.Unescaped)]
        IObservable<TimeCardPayPeriodHourSummary> GetEmployeeTimeCardForPeriod(int clientId, long employeeId, string payPeriod);

        [Get("/api/timecardservice/api/v1/clients/{clientId}/employees/{employeeId}/timecard/{timeCardDate}")]
        [QueryUriFormat(UriFormat.Unescaped)]
        IObservable<TimeCardDetails> GetEmployeeDailyTimeCard(int clientId, long employeeId, string timeCardDate);

        [Get("/api/timecardservice/api/v1/clients/{clientId}/employees/{employeeId}/timecardapprovalsummary")]
        [QueryUriFormat(UriFormat.Unescaped)]
        IObservable<TimeCardApprovalSummary> GetEmployeeTimecardApprovalSummary(int clientId, long employeeId);

        /// <summary>
        /// The approval route has no client or employee segment, so every identifier has to travel
        /// in the request body.
        /// </summary>
        [Post("/api/timecardservice/api/v1/timecards/approval")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<HttpResponseMessage> PostTimeCardApproval(TimeCardApprovalRequest request);

        [Get("/api/timecardservice/api/v1/clients/{clientId}/reviews")]
        [QueryUriFormat(UriFormat.Unescaped)]
        IObservable<PayPeriodReviewModel> GetTimeCardApprovals(int clientId);

        [Get("/api/timecardservice/api/v1/clients/{clientId}/timecardexceptionpolicies/{timecardexceptionpolicyid}/timecardexceptions/{timecardexceptionid}/reasoncodes")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<HttpResponseMessage> GetReasonCodesForException(int clientId, Guid? timeCardExceptionPolicyId, Guid timeCardExceptionId);

        /// <summary>
        /// Adding a punch posts PunchData, while editing and deleting post a PunchPair to their own
        /// routes.
        /// </summary>
        [Post("/api/timecardservice/api/v1/punch/manageradd")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<HttpResponseMessage> ManagerAddPunch(PunchData punchData);

        /// <summary>
        /// Adding, editing and deleting hours all POST to this same route. Only the payload
        /// differs, AddHourPayLoad here and Hour for edit and delete, so the server must tell the
        /// actions apart from the body.
        /// </summary>
        [Post("/api/timecardservice/api/v1/timecard/managers/hours")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<HttpResponseMessage> ManagerAddHours(AddHourPayLoad hoursData);

        [Post("/api/timecardservice/api/v1/punch/update")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<HttpResponseMessage> ManagerEditPunch(PunchPair punchData);

        /// <summary>
        /// Uses the same route as adding and deleting hours, sending an Hour payload.
        /// </summary>
        [Post("/api/timecardservice/api/v1/timecard/managers/hours")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<HttpResponseMessage> ManagerEditHours(Hour hoursData);

        [Post("/api/timecardservice/api/v1/punch/delete")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<HttpResponseMessage> ManagerDeletePunch(PunchPair punchData);

        /// <summary>
        /// Uses the same route and payload type as ManagerEditHours, so the two calls differ only
        /// in the Hour data sent.
        /// </summary>
        [Post("/api/timecardservice/api/v1/timecard/managers/hours")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<HttpResponseMessage> ManagerDeleteHours(Hour hoursData);

        /// <summary>
        /// The client's whole earning-code list arrives as one value on the observable.
        /// </summary>
        [Get("/api/timecardservice/api/v1/clients/{clientId}/earningcodes")]
        [QueryUriFormat(UriFormat.Unescaped)]
        IObservable<List<ClientEarningCode>> GetClientEarningCodes(int clientId);
    }
}
