using BrideLor.Models;
using Refit;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace BrideLor.Services
{
    /// <summary>
    /// RequestUpdatesObservable returns the raw response as an observable and Submitfeedback
    /// returns it as a Task; both send their model as the request body.
    /// </summary>
    public interface IMetadataService
    {
        /// <summary>
        /// Subscribes to receive AppConfig updates based on specific Applications, Platforms and Cultures. When
        /// the request has been scheduled to run..
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [Post("/mobileMetadataService/api/v1/update")]
        IObservable<HttpResponseMessage> RequestUpdatesObservable([Body] UserSettingsRequestModel request);

        /// <summary>
        /// Sends feedback.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [Post("/mobileMetadataService/api/v1/submitfeedback")]
        Task<HttpResponseMessage> Submitfeedback([Body] FeedbackModel request);

    }
}
