/*
 * Backs the survey shown after a punch. It exposes the questions from
 * Util.Instance.LastPunchResponse. Through SubmitPunchSurveyCommand it checks that every question
 * is answered, stamps client and employee details onto the survey, and posts it through the time
 * punch service. Success is signalled through SurveyPosted, failures show alerts, and the spinner
 * is shown and hidden around the call.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Collections.Generic;
using System.Linq;
using BrideLor.Models.Time;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using System.Runtime.CompilerServices;

namespace BrideLor
{
    public class PunchSurveyViewModel : ViewModelBase
    {
        public EventHandler SurveyPosted { get; set; }
        private readonly IToast _toastInterface;
        private readonly IActivityIndicator _activityIndicator;

        private List<AttestationResponse> _attestationSurvey;
        public List<AttestationResponse> AttestationSurvey
        {
            get => _attestationSurvey;
            set
            {
                _attestationSurvey = value;
                OnPropertyChanged();
            }
        }

        public System.Windows.Input.ICommand SubmitPunchSurveyCommand { get; private set; }

        public PunchSurveyViewModel()
        {
            _toastInterface = DependencyService.Get<IToast>();
            _activityIndicator = DependencyService.Get<IActivityIndicator>();

            // Requires a last punch response that carries an attestation survey at construction
            // time.
            AttestationSurvey = Util.Instance.LastPunchResponse.AttestationResponse.AttestationSurvey.Responses;

            SubmitPunchSurveyCommand = new Command(async () =>
            {
                await SubmitAttestation();
            });
        }

        private async Task SubmitAttestation()
        {
            // Every response still lacking an answer is marked red. Answered ones keep whatever
            // colour they already had, so earlier red marks are not cleared here.
            var answered = AttestationSurvey.Where(e => e.Answer == null).ToList<AttestationResponse>();

            answered.ForEach(e =>
            {
                e.ValidationColor = AppConstants.ColorRed2;
            });

            var firstOrDefault = AttestationSurvey.Where(e => e.Answer == null).FirstOrDefault();

            // Any unanswered question stops submission with a toast, before the spinner is shown
            // or the event is logged.
            if (firstOrDefault != null)
            {
                _toastInterface.ShowToast(ResourceHandler.GetPropertyValue("AnswerAllQuestions"), false);
                return;
            }

                try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator.ShowActivityIndicator();
                });

                var timePunchService = ServiceFactory.CreateTimePunchService();
                Util.Instance.LastPunchResponse.AttestationResponse.AttestationSurvey.ClientId = Util.Instance.SelectedClient.ClientId;
                // EmployeeUid must have a value, because .Value throws otherwise. The general
                // catch below turns that exception into the not-submitted alert.
                Util.Instance.LastPunchResponse.AttestationResponse.AttestationSurvey.EmployeeId = Util.Instance.SelectedClient.EmployeeUid.Value;
                Util.Instance.LastPunchResponse.AttestationResponse.AttestationSurvey.EmployeeName = Util.Instance.UserInfo.FirstName + " " + Util.Instance.UserInfo.LastName;
                var result = await timePunchService.SubmitAttestation(Util.Instance.LastPunchResponse.AttestationResponse.AttestationSurvey);
                if (result)
                {
                    // The sender argument is the string "Survey Submitted", and handlers receive
                    // empty event args.
                    SurveyPosted?.Invoke("Survey Submitted", EventArgs.Empty);
                    return;
                }

                AlertsHelper.DisplayAlertWithDictionaryData("Error", "PunchSurveyNotSubmitted", "AlertOk", null);
            }
            catch (AppNetworkError exception)
            {
                // Network errors get a connection message. This catch must come before the general
                // Exception catch.
                Logger.ReportException(exception);
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk", null);
            }
            catch (Exception exception)
            {
                Logger.ReportException(exception);
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "PunchSurveyNotSubmitted", "AlertOk", null);
            }
            finally
            {
                // Runs on every path after validation, whether posting succeeded or failed. The
                // spinner is therefore always hidden, and the submission event is logged even when
                // posting failed.
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator.HideActivityIndicator();
                });

                Logger.TrackEvent("User Submitted Punch Survey");
            }
        }
    }
}
