/*
 * Refit client for pay history: pay stub lists over a date range, the details of one stub, a pay
 * stub document by check and process date, all documents up to a date, and tax documents. Every
 * URL fixes action=6 in its query.
 */
using BrideLor.Models;
using Refit;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BrideLor.Services
{
	public interface IPayCompensationHistoryService
	{
		/// <summary>
		/// The dates and enablePaging are written into the query; the Task version below uses the
		/// same URL.
		/// </summary>
		[Get("/mobilepayrollservice/api/v3/paydetails/clients/{clientId}/employees/{empUid}/paystubs?startDate={startDate}&endDate={endDate}&enablePaging={enablePaging}&action=6")]
		IObservable<List<PreviousPayStubModel>> GetHistoryStubsObservable(string clientId, string empUid, string startDate, string endDate, bool enablePaging);

		[Get("/mobilepayrollservice/api/v3/paydetails/clients/{clientId}/employees/{empUid}/paystubs?startDate={startDate}&endDate={endDate}&enablePaging={enablePaging}&action=6")]
		Task<List<PreviousPayStubModel>> GetHistoryStubs(string clientId, string empUid, string startDate, string endDate, bool enablePaging);

		[Get("/mobilepayrollservice/api/v3/paydetails/clients/{clientId}/employees/{empUid}/paystubs/{payStubUid}?action=6")]
		Task<PayDetail> GetHistoryStubDetails(string clientId, string empUid, string payStubUid);

		/// <summary>
		/// Every call sends checkType in the query with an empty value.
		/// </summary>
		[Get("/mobilepayrollservice/api/v3/paydocuments/clients/{clientId}/employees/{empUid}/paystubdocument?checkDate={checkDate}&processDate={processDate}&checkType=&action=6")]
		Task<PayStubDocumentModel> GetPayStubDocument(string clientId, string empUid, string checkDate, string processDate);

		[Get("/mobilepayrollservice/api/v3/paydocuments/clients/{clientId}/employees/{empUid}/allpaystubdocuments?currentDate={currentDate}&action=6")]
		IObservable<List<PayStubDocumentModel>> GetPayStubDocuments(string clientId, string empUid, string currentDate);

		/// <summary>
		/// Unlike the other members, this one takes numeric IDs instead of strings.
		/// </summary>
		[Get("/mobilepayrollservice/api/v3/paydocuments/clients/{clientId}/employees/{empUid}/taxdocuments?action=6")]
		IObservable<List<TaxDocumentModel>> GetTaxDocuments(int clientId, long empUid);
	}
}
