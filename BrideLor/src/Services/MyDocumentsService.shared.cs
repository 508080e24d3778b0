/*
 * Refit client that lists an employee's documents from the HR service, with action=6 fixed in the
 * query.
 */
using System;
using System.Collections.Generic;
using BrideLor.Models.TasksAndNotifications;
using Refit;

namespace BrideLor.Services
{
	public interface IMyDocumentsService
	{
		[Get("/mobilehrservice/api/v1/clients/{clientId}/employees/{employeeUid}/documentlist?action=6")]
		IObservable<List<Document>> GetMyDocumentsList(int clientId, long employeeUid);
	}
}
