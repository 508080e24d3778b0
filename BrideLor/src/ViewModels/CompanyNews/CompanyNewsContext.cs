/*
 * Wraps a settable list of company news articles and holds nothing else.
 */
using System.Collections.Generic;
using BrideLor.ViewModels.CompanyNews;

namespace BrideLor.ViewModels.CompanyNews
{
    public class CompanyNewsContext
    {
        public List<BrideLor.Models.CompanyNews.Article> ArticleList { get; set; }
    }
}
