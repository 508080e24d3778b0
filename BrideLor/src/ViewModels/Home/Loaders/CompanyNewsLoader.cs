/*
 * Relays a stream of company news article lists to a HomeTileViewModel. Each list goes to
 * LoadCompanyNewsArticles and an error goes to HandleError.
 */
using System;
using System.Collections.Generic;
using BrideLor.Models.CompanyNews;
using BrideLor.ViewModels.Home;

namespace BrideLor.ViewModels.Home.Loaders
{
    /// <summary>
    /// Observes the <see cref="BrideLor.ViewModels.Home.HomeTileViewModel.LoadCompanyNewsArticles"/> method for successful response
    /// </summary>
    public class CompanyNewsLoader : IObserver<List<Article>>
    {
        private readonly HomeTileViewModel _tileViewModel;

        public CompanyNewsLoader(HomeTileViewModel tileViewModel)
        {
            // Throws on a null tile view model, so later callbacks can use it unchecked.
            _tileViewModel = tileViewModel ??
                             throw new ArgumentNullException(nameof(tileViewModel));
        }

        /// <summary>
        /// Completion needs no action; only values and errors change the tile's state.
        /// </summary>
        public void OnCompleted()
        {
            
        }

        public void OnError(Exception error)
        {
            _tileViewModel.HandleError(error);
        }

        public void OnNext(List<Article> value)
        {
            _tileViewModel.LoadCompanyNewsArticles(value);
        }
    }
}
