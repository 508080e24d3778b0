/*
 * Loads the company news list for the selected client and exposes it, together with loading, empty
 * and error state, for binding. Pull-to-refresh goes through RefreshArticlesListCommand, which
 * wraps LoadData in IsRefreshing. ReloadArticlesListCommand first clears the error flag and
 * restores the loading text, so a retry after a failure shows the loading message again. LoadData
 * formats the dates of returned articles and replaces Articles with a new collection. On any
 * exception it moves the RefreshObject into its error state through HandleError.
 */
using System.Linq;
using Refit;
using BrideLor.Models.CompanyNews;
using BrideLor.Services;
using BrideLor.Services.Factory;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using BrideLor.ViewModels;
using BrideLor.Helpers;
using Newtonsoft.Json;
using BrideLor.Models;
using System;

namespace BrideLor.ViewModels.CompanyNews
{
    [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
    public class ArticlesListViewModel : ViewModelBase
    {
        /// <summary>
        /// Carries the list's status flags and error text; its ErrorText is read once from
        /// resources in the constructor.
        /// </summary>
        private RefreshObject _articleListRefreshObj;
        private ObservableCollection<Article> _articles;
        private bool _isArticlesRefreshing;

        /// <summary>
        /// Invoked with the tapped article by ArticleTappedCommand. Any caller can read and invoke
        /// it, but only code in this assembly can replace it.
        /// </summary>
        public EventHandler<Article> NavigateToArticleDetails { get; internal set; }

        public RefreshObject ArticleListRefreshObj
        {
            get => _articleListRefreshObj;
            private set
            {
                _articleListRefreshObj = value;
                OnPropertyChanged(nameof(ArticleListRefreshObj));
            }
        }

        public bool IsArticlesListRefreshing
        {
            get => _isArticlesRefreshing;
            private set
            {
                _isArticlesRefreshing = value;
                OnPropertyChanged(nameof(IsArticlesListRefreshing));
            }
        }

        public ObservableCollection<Article> Articles
        {
            get => _articles;
            set
            {
                _articles = value;
                OnPropertyChanged(nameof(Articles));
            }
        }

        /// <summary>
        /// Each read of the property builds a new Command that forwards the tapped article; nothing
        /// happens when no handler is attached.
        /// </summary>
        public ICommand ArticleTappedCommand => new Command<Article>(arg =>
        {
            NavigateToArticleDetails?.Invoke(this, arg);
        });

        public Command RefreshArticlesListCommand => new Command(async () =>
        {
            await RefreshArticleList();
        });

        public Command ReloadArticlesListCommand => new Command(async () =>
        {
            await ReloadArticleList();
        });

        private bool isRefreshing;
        public bool IsRefreshing
        {
            get => isRefreshing;
            private set
            {
                isRefreshing = value;
                OnPropertyChanged(nameof(IsRefreshing));
            }
        }

        private string noRecordsText;

        public string NoRecordsText
        {
            get => noRecordsText;
            private set
            {
                noRecordsText = value;
                OnPropertyChanged(nameof(NoRecordsText));
            }
        }

        private bool hasData;

        public bool HasData
        {
            get => hasData;
            private set
            {
                hasData = value;
                OnPropertyChanged(nameof(HasData));
            }
        }

        /// <summary>
        /// Starts in the loading state: no data, the LoadingArticles text shown, and the error flag
        /// off.
        /// </summary>
        public ArticlesListViewModel()
        {
            HasData = false;
            ArticleListRefreshObj = new RefreshObject
            {
                ErrorText = ResourceHandler.GetControlValue("ArticleListRefreshError"),
                DataRefresh = false
            };
            NoRecordsText = ResourceHandler.GetPropertyValue("LoadingArticles");
            ArticleListRefreshObj.IsNoRecordsTextVisible = true;
        }

        /// <summary>
        /// Mutates the articles in place and returns the same list. Entries without a start date
        /// keep whatever StartDateDisplay they already had.
        /// </summary>
        private List<Article> FormatArticles(List<Article> articles)
        {
            // An empty input flags the no-data state and returns a fresh empty list.
            if (!articles.Any())
            {
                ArticleListRefreshObj.IsNoRecordsTextVisible = true;
                ArticleListRefreshObj.IsNoDataFound = true;
                return new List<Article>();
            }

            foreach (var article in articles)
            {
                if (article.PublishDates.StartDate.HasValue)
                {
                    article.PublishDates.StartDateDisplay =
                        DateTimeHelper.HumanizeDateForArticles(article.PublishDates.StartDate);
                }
            }
            return articles;
        }

        public async Task RefreshArticleList()
        {
            // IsRefreshing is cleared after LoadData returns. Because LoadData catches its own
            // exceptions, the flag is also reset after a failure.
            IsRefreshing = true;
            await LoadData();
            IsRefreshing = false;
        }

        public async Task ReloadArticleList()
        {
            // Clearing DataRefresh undoes the error state set by HandleError before the retry
            // starts.
            ArticleListRefreshObj.DataRefresh = false;
            NoRecordsText = ResourceHandler.GetPropertyValue("LoadingArticles");
            ArticleListRefreshObj.IsNoRecordsTextVisible = true;
            await LoadData();
        }
        public async Task<bool> LoadData()
        {
            // The home tile refresh flag is set before the fetch, whether or not the fetch
            // succeeds.
            Util.Instance.RefreshCompanyNewsTile = true;
            try
            {
                var articles = await ServiceFactory.CreateCompanyNewsService().GetCompanyNewsArticlesAsync(Util.Instance.SelectedClient.ClientId, 6);
                // A null or empty response only changes the text to the NoNews resource. The
                // previous Articles and visibility flags stay as they were.
                if (articles != null && articles.Count > 0)
                {
                    var formattedArticles = FormatArticles(articles);
                    // Replacing the whole collection, rather than editing it, raises a single
                    // Articles change for the view.
                    Articles = new ObservableRangeCollection<Article>(formattedArticles);
                    HasData = true;
                    ArticleListRefreshObj.IsNoRecordsTextVisible = false;
                }
                else
                {
                    NoRecordsText = ResourceHandler.GetPropertyValue("NoNews");
                }
            }
            catch (AppNetworkError)
            {
                // A network error alerts the user, while API and other errors are only logged. All
                // three paths end in HandleError and return false.
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
                HandleError();
                return false;
            }
            catch (ApiException exc)
            {
                Logger.ReportException(exc);
                HandleError();
                return false;
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
                HandleError();
                return false;
            }

            return false;
        }

        private void HandleError()
        {
            // Hides both the list and the no-records text and sets DataRefresh, which
            // ReloadArticleList clears before its next attempt.
            HasData = false;
            ArticleListRefreshObj.DataRefresh = true;
            ArticleListRefreshObj.IsNoRecordsTextVisible = false;
        }
    }
}
