using BrideLor.Models.Immunization;
using Refit;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace BrideLor.Services
{
    /// <summary>
    /// ImmunizationFeatureCheck is the only member that returns a parsed value; the rest return raw
    /// responses, so callers check the status and read the body themselves. Records are created
    /// under a client and employee path, while updates carry everything in the request body and
    /// deletes need only the record id, passed as a string. Antigen tests follow the same create,
    /// update and delete shape with their own request type. The feature check takes the company id,
    /// whereas record calls take the client id and a numeric employee id.
    /// </summary>
    public interface IImmunizationService
    {
        /// <summary>
        /// Checks a companies immunization feature flag
        /// </summary>
        /// <param name="companyId">CompanyId of the employee</param>
        /// <returns></returns>
        [Get("/mobilehrservice/api/v1/immunization/company/{companyId}/feature")]
        IObservable<bool> ImmunizationFeatureCheck(int companyId);

        /// <summary>
        /// Gets immunization records for a requested employee
        /// </summary>
        /// <param name="clientId">ClientId of the employee</param>
        /// <param name="employeeUid">EmployeeId of the requested employee</param>
        /// <returns></returns>
        [Get("/mobilehrservice/api/v1/immunization/clients/{clientId}/employees/{employeeUid}/")]
        Task<HttpResponseMessage> GetImmunizationRecords(int clientId, long employeeUid);

        /// <summary>
        /// Gets the incomming list of immunization types
        /// </summary>
        /// <returns></returns>
        [Get("/mobilehrservice/api/v1/immunization/types")]
        Task<HttpResponseMessage> GetImmunizationTypes();

        /// <summary>
        /// Creates an immunization record for a requested employee
        /// </summary>
        /// <param name="clientId">ClientId of the employee</param>
        /// <param name="employeeUid">EmployeeId of the requested employee</param>
        /// <param name="payload">Immunization request and document information</param>
        /// <returns></returns>
        [Post("/mobilehrservice/api/v1/immunization/clients/{clientId}/employees/{employeeUid}/add")]
        Task<HttpResponseMessage> CreateImmunizationRecord(int clientId, long employeeUid, [Body]PersonImmunizationRequest payload);

        /// <summary>
        /// Updates an immunization record for the requested employee
        /// </summary>
        /// <param name="payload">Immunization request and document information</param>
        /// <returns></returns>
        [Put("/mobilehrservice/api/v1/immunization/update")]
        Task<HttpResponseMessage> UpdateImmunizationRecord([Body]PersonImmunizationRequest payload);

        /// <summary>
        /// Deletes an immunization record for the requested employee
        /// </summary>
        /// <param name="immunizationId">Id of the immunization record</param>
        /// <returns></returns>
        [Delete("/mobilehrservice/api/v1/immunization/{immunizationId}/delete")]
        Task<HttpResponseMessage> DeleteImmunizationRecord(string immunizationId);

        /// <summary>
        /// Creates an antigen test record for the requested employee
        /// </summary>
        /// <param name="clientId">ClientId of the employee</param>
        /// <param name="employeeUid">EmployeeId of the requested employee</param>
        /// <param name="payload">Antigen test request and document information</param>
        /// <returns></returns>
        [Post("/mobilehrservice/api/v1/antigentest/clients/{clientId}/employees/{employeeUid}")]
        Task<HttpResponseMessage> CreateTestRecord(int clientId, long employeeUid, [Body] PersonAntigenTestRequest payload);
        
        /// <summary>
        /// Updates an antigen test record for the requested employee
        /// </summary>
        /// <param name="payload">Antigen Test request and document information</param>
        /// <returns></returns>
        [Put("/mobilehrservice/api/v1/antigentest/update")]
        Task<HttpResponseMessage> UpdateTestRecord([Body]PersonAntigenTestRequest payload);

        /// <summary>
        /// Deletes an antigen test record for the requested employee
        /// </summary>
        /// <param name="testId">Id of the antigen test record</param>
        /// <returns></returns>
        [Delete("/mobilehrservice/api/v1/antigentest/{testId}")]
        Task<HttpResponseMessage> DeleteTestRecord(string testId);
    }
}
