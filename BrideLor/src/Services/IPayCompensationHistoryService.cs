/*
 * Declares Refit calls for pay history: a date-ranged list of past pay stubs, one stub's earnings,
 * pay-stub documents and tax documents. Dates are passed as preformatted strings and written into
 * the query unescaped, so the caller controls their format.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using BrideLor.Models;
using Refit;

namespace BrideLor.Services
{
    public interface IPayCompensationHistoryService
    {
        /// <summary>
        /// The observable and Task forms hit the same route; enablePaging is rendered into the
        /// query as text.
        /// </summary>
        [Get("/api/paycompensationservice/api/v1/clients/{clientId}/employee/{empUid}/paycompensationhistory?startDate={startDate}&endDate={endDate}&enablePaging={enablePaging}")]
        [QueryUriFormat(UriFormat.Unescaped)]
        IObservable<List<PreviousPayStubModel>> GetHistoryStubsObservable(string clientId, string empUid, string startDate, string endDate, bool enablePaging);

        [Get("/api/paycompensationservice/api/v1/clients/{clientId}/employee/{empUid}/paycompensationhistory?startDate={startDate}&endDate={endDate}&enablePaging={enablePaging}")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<List<PreviousPayStubModel>> GetHistoryStubs(string clientId, string empUid, string startDate, string endDate, bool enablePaging);

        /// <summary>
        /// The placeholder {paystubUid} binds the payStubUid parameter because Refit matches names
        /// ignoring case.
        /// </summary>
        [Get("/api/paycompensationservice/api/v1/clients/{clientId}/employee/{empUid}/paycompensationhistory/{paystubUid}/earnings")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<PayDetail> GetHistoryStubDetails(string clientId, string empUid, string payStubUid);

        /// <summary>
        /// Both document routes end in the fixed segment Closing. This one picks a single document
        /// by check date and process date, and the next lists the documents for a current date.
        /// </summary>
        [Get("/api/paycompensationservice/api/v1/clients/{clientId}/employee/{empUid}/paystubdocuments/Closing?checkDate={checkDate}&processDate={processDate}")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<PayStubDocumentModel> GetPayStubDocument(string clientId, string empUid, string checkDate, string processDate);

        [Get("/api/paycompensationservice/api/v1/clients/{clientId}/employee/{empUid}/paystubdocuments/Closing?currentDate={currentDate}")]
        [QueryUriFormat(UriFormat.Unescaped)]
        IObservable<List<PayStubDocumentModel>> GetPayStubDocuments(string clientId, string empUid, string currentDate);

        /// <summary>
        /// Unlike the other calls here, this one takes numeric ids, which Refit converts to text in
        /// the route.
        /// </summary>
        [Get("/api/paycompensationservice/api/v1/clients/{clientId}/employee/{empUid}/taxdocuments")]
        [QueryUriFormat(UriFormat.Unescaped)]
        IObservable<List<TaxDocumentModel>> GetTaxDocuments(int clientId, long empUid);
    }
}
