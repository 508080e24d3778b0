/*
 * Declares two Refit POSTs to a metadata service, each serializing its model into the body. One
 * requests settings updates as an observable sent on subscription, and the other submits feedback,
 * each returning the raw response.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using BrideLor.Models;
using Refit;

namespace BrideLor.Services
{
    public interface IMetadataService
    {
        [Post("/api/metadataservice/api/v1/update")]
        [QueryUriFormat(UriFormat.Unescaped)]
        IObservable<HttpResponseMessage> RequestUpdatesObservable([Body(BodySerializationMethod.Serialized)]UserSettingsRequestModel request);

        [Post("/api/metadataservice/api/v1/feedback")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<HttpResponseMessage> Submitfeedback([Body(BodySerializationMethod.Serialized)]FeedbackModel request);
    }
}
