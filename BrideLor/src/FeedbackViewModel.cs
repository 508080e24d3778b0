/*
 * View model for a feedback screen. It holds the title and description the user types, and it
 * enables submission once both contain text. It posts them as an idea tagged with the platform and
 * app version through an authenticated metadata service. On a 200 response it hides the entry
 * layout and shows the submitted layout; other statuses and exceptions hide the activity indicator
 * and show an alert. It also builds a fixed list of FAQ entries from resource strings and raises
 * ViewAllFAQsHandler when the view-all command runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BrideLor.Interfaces;
using BrideLor.Models;
using BrideLor.Services;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace BrideLor
{
    public class FeedbackViewModel : ViewModelBase
    {
        private readonly IActivityIndicator _activityIndicator;
        public EventHandler ViewAllFAQsHandler { get; set; }

        private bool _isFeedbackEntryLayoutVisible;

        public bool IsFeedbackEntryLayoutVisible
        {
            get => _isFeedbackEntryLayoutVisible;
            set
            {
                _isFeedbackEntryLayoutVisible = value;
                OnPropertyChanged();
            }
        }

        private bool _isFeedbackSubmittedLayoutVisible;

        public bool IsFeedbackSubmittedLayoutVisible
        {
            get => _isFeedbackSubmittedLayoutVisible;
            set
            {
                _isFeedbackSubmittedLayoutVisible = value;
                OnPropertyChanged();
            }
        }

        private string _title;

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                // Both setters recompute this flag from both backing fields, so it is true only
                // when title and description each have non-whitespace text; for example, title
                // "Hi" with description "  " gives false.
                IsFeedbackIdeaNotNull = !string.IsNullOrWhiteSpace(_title) && !string.IsNullOrWhiteSpace(_description);
                OnPropertyChanged();
            }
        }

        private string _description;

        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                IsFeedbackIdeaNotNull = !string.IsNullOrWhiteSpace(_title) && !string.IsNullOrWhiteSpace(_description);
                OnPropertyChanged();
            }
        }

        private bool _isFeedbackIdeaNotNull;

        public bool IsFeedbackIdeaNotNull
        {
            get => _isFeedbackIdeaNotNull;
            set
            {
                _isFeedbackIdeaNotNull = value;
                OnPropertyChanged();
            }
        }

        private ObservableCollection<AccordianModel> _commonFaqs;

        public ObservableCollection<AccordianModel> CommonFAQS
        {
            get => _commonFaqs;
            set
            {
                _commonFaqs = value;
                OnPropertyChanged();
            }
        }

        public ICommand SubmitCommand { get; private set; }

        public ICommand ViewAllFAQSCommand { get; private set; }


        public FeedbackViewModel()
        {
            _activityIndicator = DependencyService.Get<IActivityIndicator>();

            // The entry layout starts visible, while the submitted layout stays false until a
            // submission returns 200.
            IsFeedbackEntryLayoutVisible = true;

            SubmitCommand = new Command(async () => { await SubmitData(); });

            ViewAllFAQSCommand = new Command(() => { ViewAllFAQs(); });

            // Each number becomes a resource key suffix, such as titleFAQ15 and descFAQ15, and the
            // list order is the display order.
            CommonFAQS = SetupCommonFAQS(new List<int>() { 15, 3, 4, 5 });
        }


        private void ViewAllFAQs()
        {
            // The event is raised with a null sender, and nothing happens when no handler is
            // attached.
            ViewAllFAQsHandler?.Invoke(null, EventArgs.Empty);
        }

        private ObservableCollection<AccordianModel> SetupCommonFAQS(List<int> faqList)
        {
            List<AccordianModel> tmpListFAQS = new List<AccordianModel>();

            tmpListFAQS.AddRange(faqList.Select(i => new AccordianModel(ResourceHandler.GetPropertyValue($"titleFAQ{i}"),
                ResourceHandler.GetPropertyValue($"descFAQ{i}"), false)));

            // This finds the entry whose title equals the titleFAQ15 resource and turns on its app
            // store link. The FirstOrDefault result is dereferenced directly, so this relies on
            // faqList containing 15.
            tmpListFAQS.FirstOrDefault(f => f.Title == ResourceHandler.GetPropertyValue("titleFAQ15")).IsAppStoreLinkVisible = true;

            return new ObservableCollection<AccordianModel>(tmpListFAQS);
        }

        private async Task SubmitData()
        {
            // When the network is not reachable, no request is built and only the app's network
            // error is shown.
            if (BrideLorMainApp.IsNetworkReachable)
            {
                // The indicator is shown through the main-thread dispatcher, while the later hide
                // calls run directly on whatever thread resumes after the await.
                Device.BeginInvokeOnMainThread(() => { _activityIndicator?.ShowActivityIndicator(); });

                try
                {
                    // CreatedBy comes from the current user's email. Tags join the platform and
                    // AppVersion with a comma, and every platform other than Android is tagged
                    // ios.
                    FeedbackModel model = new FeedbackModel()
                    {
                        Idea = new Idea()
                        {
                            Title = _title,
                            Description = _description,
                            CreatedBy = Util.Instance.UserInfo.EmailAddress,
                            Tags = $"{(Device.RuntimePlatform == Device.Android ? "android" : "ios")},{BrideLorMainApp.AppVersion}"
                        },
                    };

                    var response = await ServiceFactory.CreateAuthenticatedMetadataService().Submitfeedback(model);

                    // Only an exact 200 counts as success, so any other code, including 201 or
                    // 204, shows the unknown-error alert and leaves the entry layout visible.
                    if ((int)response.StatusCode == 200)
                    {
                        Logger.TrackEvent("User Submitted feedback");
                        IsFeedbackEntryLayoutVisible = false;
                        IsFeedbackSubmittedLayoutVisible = true;
                        _activityIndicator?.HideActivityIndicator();
                    }
                    else
                    {
                        _activityIndicator?.HideActivityIndicator();
                        AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
                    }
                }
                catch (AppNetworkError e)
                {
                    // AppNetworkError must be caught before the general Exception so that it gets
                    // the connection alert instead of the unknown-error one.
                    Logger.ReportException(e);
                    _activityIndicator?.HideActivityIndicator();
                    AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
                }
                catch (Exception ex)
                {
                    Logger.ReportException(ex);
                    _activityIndicator?.HideActivityIndicator();
                    AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
                }
            }
            else
            {
                BrideLorMainApp.DisplayNetworkError();
            }
        }

    }
}
