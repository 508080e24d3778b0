/*
 * Refit client for time punches: server time, recent punches, submitting punches and attestations,
 * and the labor categories and departments for an employee.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using BrideLor.Models.Time;
using Refit;

namespace BrideLor.Services
{
	public interface ITimePunchService
	{
		[Get("/mobiletimepunchservice/api/v1/time/clients/{clientId}/employees/{employeeId}/serverTime")]
		IObservable<ServerTimeModel> GetServerTime(int clientId, long employeeId);

		[Get("/mobiletimepunchservice/api/v1/time/clients/{clientId}/employees/{employeeId}/punches")]
		IObservable<List<Punch>> GetRecentPunches(int clientId, long employeeId);

		/// <summary>
		/// Deserializes the body into a PunchResponse; a non-success status throws instead of
		/// returning a value.
		/// </summary>
		[Post("/mobiletimepunchservice/api/v1/time/submitpunch")]
		Task<PunchResponse> PostPunch([Body] Punch punch);
		
		[Post("/mobiletimepunchservice/api/v1/time/submitAttestation")]
		Task<bool> SubmitAttestation([Body] AttestationSurvey survey);

		/// <summary>
		/// usePunchProfile defaults to false and is always written into the query; the observable
		/// version below shares this URL.
		/// </summary>
		[Get("/mobiletimepunchservice/api/v1/laborcodes/clients/{clientId}/employees/{employeeUid}/laborcategoriesanddepartments?usePunchProfile={usePunchProfile}")]
		Task<LaborCategoriesAndDepartments> GetLaborCategoriesAndDepartments(int clientId, long employeeUid, bool usePunchProfile = false);
		
		[Get("/mobiletimepunchservice/api/v1/laborcodes/clients/{clientId}/employees/{employeeUid}/laborcategoriesanddepartments?usePunchProfile={usePunchProfile}")]
		IObservable<LaborCategoriesAndDepartments> GetLaborCategoriesAndDeptsForEmployee(int clientId, long employeeUid, bool usePunchProfile = false);
	}
}
