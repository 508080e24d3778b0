/*
 * Refit client for the HR service's employee tasks, workflow details, task completion, document
 * acknowledgement and notifications. Each list comes in two forms: an observable form with no page
 * parameter, and a Task form that sends a page number starting at 1. Task actions identify the
 * task by company, client, employee UID, task GUID and a task type string, all placed in the path.
 */
using BrideLor.Models.TasksAndNotifications;
using Refit;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace BrideLor.Services
{
	public interface ITasksAndNotificationsService
	{
		[Get("/mobilehrservice/api/v2/clients/{clientId}/employees/{employeeId}/tasksList")]
		IObservable<List<EmployeeTask>> GetEmployeeTasks(int clientId, long employeeId);

		[Get("/mobilehrservice/api/v2/clients/{clientId}/employees/{employeeId}/tasksList?page={page}")]
		Task<List<EmployeeTask>> GetEmployeeTasksAsync(int clientId, long employeeId, int page = 1);

		/// <summary>
		/// correlationId is placed in the path as a Guid, and the result is the list of tasks for
		/// that workflow.
		/// </summary>
		[Get("/mobilehrservice/api/v1/clients/{clientId}/employees/{employeeId}/workflowDetails/{correlationId}")]
		Task<List<EmployeeTask>> GetWorkflowDetails(int clientId, long employeeId, Guid correlationId);

		/// <summary>
		/// Returns the raw response; the action payload is posted as the JSON body.
		/// </summary>
		[Post("/mobilehrservice/api/v1/company/{companyId}/clients/{clientId}/employees/{employeeUid}/task/{taskGuid}/tasktype/{taskType}")]
		Task<HttpResponseMessage> CompleteTask(int companyId, int clientId, long employeeUid, Guid taskGuid, string taskType, [Body] TaskActionBody tab);

		[Get("/mobilehrservice/api/v1/company/{companyId}/clients/{clientId}/employees/{employeeUId}/taskdetails/{taskGuid}/tasktype/{taskType}")]
		Task<HttpResponseMessage> GetTaskDetails(int companyId, int clientId, long employeeUid, Guid taskGuid, string taskType);

		[Get("/mobilehrservice/api/v100000000000/company/{companyId}/clients/{clientId}/employees/{employeeUId}/taskdetails/{taskGuid}/tasktype/{taskType}")]
		Task<HttpResponseMessage> GetTaskDetailsFail(int companyId, int clientId, long employeeUid, Guid taskGuid, string taskType);

		/// <summary>
		/// Uses PUT on a v2 path that is otherwise shaped like CompleteTask, with the acknowledge
		/// or sign model sent in the body.
		/// </summary>
		[Put("/mobilehrservice/api/v2/company/{companyId}/clients/{clientId}/employees/{employeeUid}/task/{taskGuid}/tasktype/{taskType}")]
		Task<HttpResponseMessage> AcknowledgeDocument(int companyId, int clientId, long employeeUid, Guid taskGuid, string taskType, [Body] AcknowledgeOrSignActionModel acknowledgeOrSignActionModel);

		[Get("/mobilehrservice/api/v1/clients/{clientId}/employees/{employeeId}/notificationsList")]
		IObservable<List<EmployeeNotification>> GetEmployeeNotifications(int clientId, long employeeId);

		/// <summary>
		/// Returns deserialized notifications; because it returns a Task of a model, a non-success
		/// status comes back as a Refit exception instead of a response.
		/// </summary>
		[Get("/mobilehrservice/api/v1/clients/{clientId}/employees/{employeeId}/notificationsList?page={page}")]
		Task<List<EmployeeNotification>> GetEmployeeNotificationsAsync(int clientId, long employeeId, int page = 1);
	}
}
