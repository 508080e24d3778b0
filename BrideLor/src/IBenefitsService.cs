/*
 * Refit client for benefits: one call streams an employee's election summaries as an observable,
 * the other fetches one election's details as a task; each id fills the matching placeholder in
 * the URL path.
 */
using BrideLor;
using BrideLor.Models.Benefits;
using Refit;
using System;
using System.Threading.Tasks;

namespace BrideLor
{
    public interface IBenefitsService
    {
        [Get("/mobilehrservice/api/v2/clients/{clientId}/employees/{employeeUId}/benefitElectionSummaries")]
        IObservable<BenefitsSummary> GetBenefitsObservable(int clientId, long employeeUId);

        [Get("/mobilehrservice/api/v2/clients/{clientId}/employees/{employeeUId}/benefitElections/{benefitElectionId}")]
        Task<BenefitDetailsDisplayModel> GetBenefitDetailsObservable(int clientId, long employeeUId, string benefitElectionId);
    }
}
