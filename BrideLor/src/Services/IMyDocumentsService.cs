using System;
using System.Collections.Generic;
using BrideLor.Models;
using Refit;

namespace BrideLor.Services
{
    /// <summary>
    /// Returns signed and unsigned documents in one list. The request is sent when the observable
    /// is subscribed.
    /// </summary>
    public interface IMyDocumentsService
    {
        /// <summary>
        /// Get a list of unsigned and signed documents.
        /// </summary>
        [Get("/api/myplaceservice/api/v1/clients/{clientId}/employee/{employeeUid}/inbox")]
        [QueryUriFormat(UriFormat.Unescaped)]
        IObservable<List<Document>> GetMyDocumentsList(int clientId, long employeeUid);
    }
}
