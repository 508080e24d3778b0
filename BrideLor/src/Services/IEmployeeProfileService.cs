/*
 * Refit client for an employee's profile, checkpoint workflow, personal and contact updates, photo
 * and emergency contacts. Screen-feeding reads return observables of typed models. Writes and most
 * lookups return the raw HTTP response, so the caller must test its status and parse any content
 * itself. Ids appear as strings, ints, longs or Guids depending on the route, and each one fills
 * its matching path placeholder.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Refit;
using BrideLor.Models;

namespace BrideLor.Services {
    public interface IEmployeeProfileService {

        /// <summary>
        /// The action=6 query value is fixed in the route itself, as it is for the emergency
        /// contacts read.
        /// </summary>
        [Get( "/mobilehrservice/api/v3/clients/{clientId}/employees/{employeeUId}/employeeprofile?action=6" )]
        IObservable<EmployeeProfileWithWorkflowInfoModel> GetEmployeeProfile( string clientId, string employeeUId );

        /// <summary>
        /// Cancelling is a POST with no body; the client, the employee and the checkpoint instance
        /// are all named in the path.
        /// </summary>
        [Post("/mobilehrservice/api/v2/clients/{clientId}/employees/{employeeUId}/CheckpointInstance/{checkpointInstanceUid}/cancel")]
        Task<HttpResponseMessage> CancelCheckpointInstance(string clientId, string employeeUId, Guid checkpointInstanceUid);

        /// <summary>
        /// The whole personal model is sent as the JSON body, and the route carries no ids.
        /// </summary>
        [Put( "/mobilehrservice/api/v2/employeepersonal" )]
        Task<HttpResponseMessage> UpdateEmployeePersonalInfo( [Body] EmployeePersonalModel employeePersonalModel );

        [Put( "/mobilehrservice/api/v2/employeecontact" )]
        Task<HttpResponseMessage> UpdateEmployeeContactInfo( [Body] EmployeeContactModel employeeContactModel );
        
        /// <summary>
        /// Fetches the pending changes of one checkpoint instance, which is named by its Guid in
        /// the path.
        /// </summary>
        [Get("/mobilehrservice/api/v2/clients/{clientId}/employees/{employeeUId}/pendingchanges/{checkpointInstanceUid}")]
        IObservable<CheckpointStateModel> GetPendingChanges(string clientId, string employeeUId, Guid checkpointInstanceUid);

        [Get("/mobilehrservice/api/v2/clients/{clientId}/employees/{employeeUid}/ConstantLookup")]
        IObservable<ConstantLookupModel> GetConstantValues(int clientId, long employeeUId);

        /// <summary>
        /// Returns the raw response, so the caller judges the zip code from its status or content.
        /// </summary>
        [Get( "/mobilehrservice/api/v2/clients/{clientId}/employees/{employeeUid}/zipcodes/{zipCode}" )]
        Task<HttpResponseMessage> CheckZipCode(int clientId, long employeeUId, string zipCode);

        [Delete( "/mobilehrservice/api/v2/employeeprofilephoto/delete/{employeeGuid}" )]
        Task<HttpResponseMessage> DeletePhoto( Guid employeeGuid );

        /// <summary>
        /// Upload carries the photo request model as the body, while delete names the employee by
        /// Guid in the path.
        /// </summary>
        [Post( "/mobilehrservice/api/v2/employeeprofilephoto/upload" )]
        Task<HttpResponseMessage> UploadPhoto( [Body] UploadPhotoRequestModel uploadPhotoRequestModel );

        [Get("/mobilehrservice/api/v2/clients/{clientId}/employees/{employeeUid}/employeeemergencycontacts?action=6")]
        Task<HttpResponseMessage> GetEmergencyContacts(string clientId, string employeeUId);

        /// <summary>
        /// PATCH that sends the contact as the body, with contactId picking the record in the path.
        /// </summary>
        [Patch("/mobilehrservice/api/v2/clients/{clientId}/employees/{employeeId}/emergencycontacts/{contactId}")]
        Task<HttpResponseMessage> UpdateEmergencyContacts(int clientId, long employeeId, Guid contactId, [Body]EmergencyContactModel contact);

        [Post("/mobilehrservice/api/v2/clients/{clientId}/employees/{employeeId}/addemergencycontact")]
        Task<HttpResponseMessage> AddEmergencyContact(int clientId, long employeeId, [Body]EmergencyContactModel contact);

        /// <summary>
        /// Deletion is keyed by string tenant, person and contact ids, unlike the int and long
        /// client and employee ids used to add and update.
        /// </summary>
        [Delete("/mobilehrservice/api/v2/tenants/{tenantId}/persons/{personId}/deleteemergencycontact/{contactId}")]
        Task<HttpResponseMessage> DeleteEmergencyContact(string tenantId, string personId, string contactId);
    }
}
