/*
 * Shows one company news article. The constructor starts fetching the article's full details for
 * the selected client. When the fetch returns, the result is published through RetrievedArticle so
 * that bound views update. While loading, a platform activity indicator is shown, and the finally
 * block always hides it again. Links tapped inside the article body go through LinkClickedCommand,
 * which hands web links to the device browser.
 */
using System;
using BrideLor.Models.CompanyNews;
using BrideLor.Services;
using BrideLor.Services.Factory;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Globalization;
using System.Net.Http.Headers;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using BrideLor.ViewModels;
using BrideLor.Helpers;

namespace BrideLor.ViewModels.CompanyNews
{
    public class ArticleDetailsViewModel : ViewModelBase
    {
        /// <summary>
        /// The list entry the user tapped; its ImageUrl is reused for the fetched article.
        /// </summary>
        private Article _selectedArticle;
        private Article _retrievedArticle;
        private readonly IActivityIndicator _activityIndicator;

        public Article SelectedArticle
        {
            get => _selectedArticle;
            set
            {
                _selectedArticle = value;
                OnPropertyChanged(nameof(SelectedArticle));
            }
        }

        public Article RetrievedArticle
        {
            get => _retrievedArticle;
            set
            {
                _retrievedArticle = value; 
                OnPropertyChanged(nameof(RetrievedArticle));
            }
        }

        public ICommand AttachmentTappedCommand => new Command<object>((arg) =>
        {
        });

        /// <summary>
        /// Meant to receive a web view's navigating arguments. Each read of the property builds a
        /// new Command.
        /// </summary>
        public ICommand LinkClickedCommand => new Command<WebNavigatingEventArgs>((arg) =>
        {
              try
            {
                // Only absolute http and https URLs are opened externally. For those, the in-page
                // navigation is cancelled so the web view stays on the article; other schemes and
                // relative URLs are left to the web view.
                if (Uri.TryCreate(arg.Url, UriKind.Absolute, out Uri uri))
                {
                    if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                    {
                        Device.OpenUri(uri);
                        arg.Cancel = true;
                    }
                }
            }
            catch(Exception e)
            {
                // The failing URL is reported alongside a description, so the report shows which
                // link failed.
                var properties = new Dictionary<string, string>();
                properties.Add("Description", "Exception opening Company News embedded link");
                properties.Add("Uri", arg.Url);
                Logger.ReportException(e, properties);
            }
        });
      
        public ArticleDetailsViewModel(Article selectedArticle)
        {
            _selectedArticle = selectedArticle;
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            // Util.Instance.SelectedClient must be set before construction. The constructor
            // returns before the fetch completes, and the result reaches the view through
            // RetrievedArticle's change notification.
            GetArticleDetails(Util.Instance.SelectedClient.ClientId, selectedArticle.ArticleId);
        }

        private async Task GetArticleDetails(int clientId, Guid selectedArticleId)
        {
            const int randNum = 6;
            try
            {
                ICompanyNewsService companyNewsService = ServiceFactory.CreateCompanyNewsService();
                _activityIndicator?.ShowActivityIndicator();
                Article retrievedMessageArticle = await companyNewsService.GetArticleDetails(clientId, selectedArticleId, randNum);
                // A null response counts as a load failure and shows the ArticleLoadingError
                // toast.
                if (retrievedMessageArticle != null)
                {
                    _activityIndicator?.HideActivityIndicator();
                    // Formats the start date as the full month name, the day without a leading
                    // zero and a four-digit year, in the app's language culture.
                    retrievedMessageArticle.PublishDates.StartDateDisplay = retrievedMessageArticle.PublishDates.StartDate.GetValueOrDefault().ToString(
                            "MMMM d, yyyy",
                            new CultureInfo(BrideLorMainApp.Language));
                    // The details response's ImageUrl is replaced with the one from the list
                    // entry.
                    retrievedMessageArticle.ImageUrl = SelectedArticle.ImageUrl;

                    RetrievedArticle = retrievedMessageArticle;
                }
                else
                {
                    AlertsHelper.ShowToast(ResourceHandler.GetPropertyValue("ArticleLoadingError"));
                }
            }
            catch (AppNetworkError networkEx)
            {
                // A network failure gets the connection-error alert instead of the toast. This
                // catch must stay before the general Exception catch to be reached.
                Logger.ReportException(networkEx);
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
                AlertsHelper.ShowToast(ResourceHandler.GetPropertyValue("ArticleLoadingError"));
            }
            finally
            {
                // The view event is tracked whatever the outcome. The indicator is hidden here
                // even after the success-branch hide, which also covers the null and error paths.
                Logger.TrackEvent("User Viewed Article");
                _activityIndicator?.HideActivityIndicator();
            }
        }
    }
}
