/*
 * Builds the history list from the paystubs already held in Util.Instance.AllPaystubs, showing the
 * activity indicator meanwhile. On iOS it first rewrites each stub's FormattedDate, then returns
 * the stubs newest first. Any failure is reported, alerted and turned into an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrideLor.Models;
using BrideLor.ViewModels;
using BrideLor.Services.Factory;
using Xamarin.Forms;
using System.Globalization;

namespace BrideLor
{
    public class PayDetailsHistoryViewModel : ViewModelBase
    {
        #region Fields
        private readonly IActivityIndicator _activityIndicator;
        #endregion

        #region Constructor		
        public PayDetailsHistoryViewModel()
        {
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
        }
        #endregion

        #region Methods    
        public async Task<List<PreviousPayStubModel>> GetHistoricalPaystubs()
        {
            try
            {
                _activityIndicator?.ShowActivityIndicator();
                var compensationHistoryService = ServiceFactory.CreateCompensationHistoryService();

                var twoYearsAgo = new DateTime(DateTime.Now.Year, 1, 1);

                var result = Util.Instance.AllPaystubs;

                if (Device.RuntimePlatform == Device.iOS)
                {
                    foreach (var ps in result)
                    {
                        // "D" is the long date pattern of the culture named by
                        // BrideLorMainApp.Language. This writes to the shared model objects
                        // themselves, and a stub with no CheckDate gets a null FormattedDate.
                        ps.FormattedDate = ps.CheckDate?.ToString("D", new CultureInfo(BrideLorMainApp.Language));
                    }
                }

                _activityIndicator?.HideActivityIndicator();

                // Newest check date first; stubs with a null CheckDate sort after all dated ones,
                // because null compares lowest.
                var prevPayStubs = result.OrderByDescending(p => p.CheckDate).ToList();

                return prevPayStubs;
            }
            catch (AppNetworkError ex)
            {
                Logger.ReportException(ex);
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
                _activityIndicator?.HideActivityIndicator();
                return new List<PreviousPayStubModel>();
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                AlertsHelper.DisplayAlertWithDictionaryData("AlertTitle", "CompensationErrorMessage", "AlertOk");
                _activityIndicator?.HideActivityIndicator();
                return new List<PreviousPayStubModel>();
            }
        }
        #endregion
    }
}
