/*
 * Observes HTTP responses for a home tile and feeds the parsed earned-wages payload into its
 * HomeTileViewModel. Failures are routed to the tile's HandleError.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BrideLor.Models;

namespace BrideLor
{
    public class PayActivLoader : IObserver<HttpResponseMessage>
    {
        private readonly HomeTileViewModel _tileViewModel;

        public PayActivLoader(HomeTileViewModel tileViewModel)
        {
            if (tileViewModel == null)
            {
                throw new ArgumentNullException(nameof(tileViewModel));
            }
            _tileViewModel = tileViewModel;
        }
        public void OnCompleted()
        {
            // no-op
        }

        public void OnError(Exception error)
        {
            _tileViewModel.HandleError(error);
        }

        public void OnNext(HttpResponseMessage response)
        {
            {
                // The body is read and parsed on the thread pool without being awaited, so OnNext
                // returns at once. Failures in parsing or loading are caught inside the task and
                // reported to the tile, not thrown to the caller.
                Task.Run(async () =>
                {
                    try
                    {
                        var earnedWagesResponse = JsonConvert.DeserializeObject<EarnedWagesResponseModel>(await response.Content.ReadAsStringAsync());

                        _tileViewModel.LoadPayActiv(earnedWagesResponse);
                    }
                    catch (Exception ex)
                    {
                        _tileViewModel.HandleError(ex);
                    }
                });
            }
        }
    }
}
