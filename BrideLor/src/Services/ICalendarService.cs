/*
 * Refit client for an employee's work schedule and calendar events. The schedule comes back as a
 * task. Calendar events are offered as an observable and as a task, and both use the same route.
 * Task results are deserialized into typed lists, so a failed status reaches the caller as an
 * exception from Refit.
 */
using BrideLor.Models.Calendar;
using Refit;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BrideLor.Services
{
    public interface ICalendarService
    {
        [Get("/mobiletimeservice/api/v2/client/{clientId}/employee/{employeeId}/schedule")]
        Task<List<ScheduleModel>> GetWorkScheduleObservable(int clientId, long employeeId);

        /// <summary>
        /// Same route as GetUserCalendarEvents below; only the return form differs.
        /// </summary>
        [Get("/mobiletimeservice/api/v2/calendar/clients/{clientId}/employees/{employeeId}")]
        IObservable<List<UserCalendarEventModel>> GetUserCalendarEventsObservable(int clientId, long employeeId);

        [Get("/mobiletimeservice/api/v2/calendar/clients/{clientId}/employees/{employeeId}")]
        Task<List<UserCalendarEventModel>> GetUserCalendarEvents(int clientId, long employeeId);
    }
}
