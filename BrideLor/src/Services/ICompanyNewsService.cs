using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BrideLor.Models.CompanyNews;
using Refit;

namespace BrideLor.Services
{
    /// <summary>
    /// Company News APIs.
    /// </summary>
    public interface ICompanyNewsService
    {
        /// <summary>
        /// Retrieve the list of company news articles observable.
        /// </summary>
        /// <param name="clientId">The client id.</param>
        /// <param name="cacheAction">Cache Action.</param>
        /// <returns>The list of company news articles.</returns>
        [Get("/mobilecompanyservice/api/v1/articles/clients/{clientId}/articlelist?action={cacheAction}")]
        IObservable<List<Article>> GetCompanyNewsArticles(int clientId, int cacheAction = 6);

        /// <summary>
        /// Retrieve the list of company news articles asynchronously.
        /// </summary>
        /// <param name="clientId">The client id.</param>
        /// <param name="cacheAction">Cache Action.</param>
        /// <returns>The list of company news articles.</returns>
        [Get("/mobilecompanyservice/api/v1/articles/clients/{clientId}/articlelist?action={cacheAction}")]
        Task<List<Article>> GetCompanyNewsArticlesAsync(int clientId, int cacheAction = 6);

        /// <summary>
        /// Retrieve the article details asynchronously.
        /// </summary>
        /// <param name="clientId">The client id.</param>
        /// <param name="articleId">The article id.</param>
        /// <param name="cacheAction">Cache Action.</param>
        /// <returns>The article details.</returns>
        [Get("/mobilecompanyservice/api/v1/articles/clients/{clientId}/articledetails/{articleId}?action={cacheAction}")]
        Task<Article> GetArticleDetails(int clientId, Guid articleId, int cacheAction = 6);
    }
}
