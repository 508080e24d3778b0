/*
 * Builds the dashboard's next-paycheck header by fetching the next pay date for the selected
 * client and employee and turning it into a label and a formatted date. Most failures map to
 * fallback headers rather than exceptions. Network errors are the exception: they are reported and
 * rethrown. API and unexpected errors also notify the PayDetailsErrorHandler given at
 * construction.
 */
using System;
using System.Threading.Tasks;
using BrideLor.Models;
using BrideLor.Services.Factory;
using BrideLor.ViewModels.PayDetails;
using Refit;
using BrideLor.ViewModels.Dashboard;

namespace BrideLor.ViewModels.Dashboard.Builders
{
    public class PayStubsHeaderValueBuilder : IHeaderValueBuilder<PayStubsHeaderViewModel>
    {
        private readonly PayDetailsErrorHandler _alert;

        public PayStubsHeaderValueBuilder(PayDetailsErrorHandler alert)
        {
            // A null handler is rejected up front because the error paths call it without a check.
            if (alert == null)
            {
                throw new ArgumentNullException(nameof(alert));
            }
            _alert = alert;
        }

        public async Task<PayStubsHeaderViewModel> BuildAsync()
        {
            try
            {
                var nextPayDate = await ServiceFactory.CreateNextPayDateService().GetNextPayDateAsync(Util.Instance.SelectedClient.ClientId.ToString(), Util.Instance.SelectedClient.EmployeeUid.ToString());

                return InitializePayHeader(nextPayDate);
            }
            catch (AppNetworkError networkEx)
            {
                Logger.ReportException(networkEx);
                // After logging and showing the network error, the exception is rethrown so the
                // caller still sees the failure.
                BrideLorMainApp.DisplayNetworkError();

                throw networkEx;
            }
            catch (ApiException ae)
            {
                // A 404 means there is no upcoming paycheck. The header then shows the
                // NoPaycheckNotAvailable text with an empty date, without logging or alerting.
                if (ae.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    return new PayStubsHeaderViewModel(ResourceHandler.GetControlValue("NoPaycheckNotAvailable"), string.Empty);
                }

                Logger.ReportException(ae);
                _alert.HandleError();
                // Other API errors are logged, reported to the handler and yield an empty header.
                return new PayStubsHeaderViewModel();
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
                _alert.HandleError();
                return new PayStubsHeaderViewModel(ResourceHandler.GetControlValue("NoPaycheckNotAvailable"), string.Empty);
            }
        }

        private PayStubsHeaderViewModel InitializePayHeader(NextPayDate nextPayDate)
        {
            // A null pay date yields an empty header rather than an error.
            if (nextPayDate == null)
            {
                return new PayStubsHeaderViewModel();
            }

            string nextPayDateHeader = ResourceHandler.GetControlValue("lblNextPaycheckIn");
            // Formats the date as the full weekday name, an abbreviated month and an unpadded day,
            // in the app's language culture.
            string nextPayDateString = nextPayDate.CheckDate.Date.ToString("dddd, MMM d", new System.Globalization.CultureInfo(BrideLorMainApp.Language));

            return new PayStubsHeaderViewModel(nextPayDateHeader, nextPayDateString);
        }

    }
}
