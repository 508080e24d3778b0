/*
 * Refit client that fetches ATS counts for a client and a user's email as an observable.
 */
using BrideLor.Models;
using Refit;
using System;

namespace BrideLor.Services
{
    public interface IATSService
    {
        [Get("/mobilecompanyservice/api/v1/ats/clients/{clientId}/user/{emailId}/getcounts")]
        IObservable<ATSCountsModel> GetATSCounts(int clientId, string emailId);
    }
}
