/*
 * An observer of HTTP responses that passes each one to the shared MetadataHelper for processing.
 * Completion and errors are ignored.
 */
using BrideLor.Helpers;
using System;
using System.Net.Http;

namespace BrideLor.Models.UpdateService
{
    public class MetadataServiceLoader : IObserver<HttpResponseMessage>
    {
        public void OnCompleted()
        {
            
        }

        public void OnError(Exception error)
        {
            
        }

        public void OnNext(HttpResponseMessage value)
        {
            MetadataHelper.Instance.ProcessMetadataService(value);
        }
    }
}
