/*
 * Refit client for timesheets: a summary for a date, daily detail within a pay period, daily
 * allocations over a date range, and adding, editing, deleting and posting hours for allocations.
 * Dates are passed as strings, so callers must format them as the service expects. The reads come
 * as observable and Task pairs that share one URL.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Refit;

namespace BrideLor.Services
{
	public interface ITimeSheetService
	{
		[Get("/mobiletimeservice/api/v2/timesheet/clients/{clientId}/employees/{employeeId}/timesheetsummary?date={todaysDate}")]
		IObservable<TimeSheetSummaries> GetEmployeeTimeSheetSummary(int clientId, long employeeId, string todaysDate);

		[Get("/mobiletimeservice/api/v2/timesheet/clients/{clientId}/employees/{employeeUid}/timesheetdailydetail?date={date}&periodStartDate={periodStartDate}&periodEndDate={periodEndDate}")]
		IObservable<TimeSheetDailyDetail> GetTimeSheet(int clientId, long employeeUid, string date, string periodStartDate, string periodEndDate);

		[Get("/mobiletimeservice/api/v2/timesheet/clients/{clientId}/employees/{employeeUid}/timesheetdailydetail?date={date}&periodStartDate={periodStartDate}&periodEndDate={periodEndDate}")]
		Task<TimeSheetDailyDetail> GetTimeSheetTask(int clientId, long employeeUid, string date, string periodStartDate, string periodEndDate);

		[Get("/mobiletimeservice/api/v2/timesheet/clients/{clientId}/employees/{employeeUid}/timesheetdailyallocations?startDate={startDate}&endDate={endDate}")]
		IObservable<TimeSheetDailyAllocations> GetAllocations(int clientId, long employeeUid, string startDate, string endDate);

		[Get("/mobiletimeservice/api/v2/timesheet/clients/{clientId}/employees/{employeeUid}/timesheetdailyallocations?startDate={startDate}&endDate={endDate}")]
		Task<TimeSheetDailyAllocations> GetAllocationsAsync(int clientId, long employeeUid, string startDate, string endDate);

		/// <summary>
		/// startDate and endDate are not in the template, so Refit sends them as query parameters
		/// on the DELETE.
		/// </summary>
		[Delete("/mobiletimeservice/api/v2/timesheet/deleteallocation/{allocationGroupId}")]
		Task<HttpResponseMessage> DeleteAllocation(string allocationGroupId, string startDate, string endDate);

		/// <summary>
		/// Sends the whole list of hour entries in one request body.
		/// </summary>
		[Post("/mobiletimeservice/api/v2/timesheet/allocation/hours")]
		Task<HttpResponseMessage> PostAllocationHours([Body] List<TimeSheetAllocationHours> request);

		/// <summary>
		/// POST creates and the PUT below edits on the same path; each returns the allocation as
		/// the service sends it back.
		/// </summary>
		[Post("/mobiletimeservice/api/v2/timesheet/allocation")]
		Task<TimeAllocation> AddAllocation([Body] TimeAllocation request);

		[Put("/mobiletimeservice/api/v2/timesheet/allocation")]
		Task<TimeAllocation> EditAllocation([Body] TimeAllocation request);
	}
}
