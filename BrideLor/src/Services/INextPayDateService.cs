/*
 * Declares Refit calls for an employee's next pay date and earned-wage balance, each offered as
 * both a Task and an IObservable over the same route, with ids passed as strings.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using BrideLor.Models;
using Refit;

namespace BrideLor.Services
{
    public interface INextPayDateService
    {
        [Get("/api/paycompensationservice/api/v1/clients/{clientId}/employee/{empUid}/nextpaydate")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<NextPayDate> GetNextPayDateAsync(string clientId, string empUid);

        [Get("/api/paycompensationservice/api/v1/clients/{clientId}/employee/{empUid}/nextpaydate")]
        [QueryUriFormat(UriFormat.Unescaped)]
        IObservable<NextPayDate> GetNextPayDateObservable(string clientId, string empUid);

        /// <summary>
        /// Although named Get, this is a POST with the request model serialized into the body. It
        /// yields the raw response, while the Task form below deserializes an
        /// EarnedWagesResponseModel.
        /// </summary>
        [Post("/api/appbalanceservice/api/v1/clients/{clientId}/employee/{empUid}/appbalanceinformation")]
        [QueryUriFormat(UriFormat.Unescaped)]
        IObservable<HttpResponseMessage> GetPayActivInformation(string clientId, string empUid, [Body(BodySerializationMethod.Serialized)]EarnedWagesRequestModel requestModel);

        [Post("/api/appbalanceservice/api/v1/clients/{clientId}/employee/{empUid}/appbalanceinformation")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<EarnedWagesResponseModel> GetPayActivInformationTask(string clientId, string empUid, [Body(BodySerializationMethod.Serialized)]EarnedWagesRequestModel requestModel);
    }
}
