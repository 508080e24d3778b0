/*
 * Builds the pay screen's view model and fills its header title and subtitle from an optional next
 * pay date. InitializePayContent must run before PayViewModelContext returns anything other than
 * null.
 */
using System;
using System.Globalization;
using BrideLor.Models;
using BrideLor.ViewModels.PayDetails;

namespace BrideLor
{
    public class PayContext
    {
        private PayViewModel _payViewModel;
        private NextPayDate _nextPayDate;

        public PayViewModel PayViewModelContext => _payViewModel;

        /// <summary>
        /// A null date leads to the "not scheduled" header. The view model has to exist before
        /// GetPaystubsHeaderData runs, because that method writes its TitleText and SubTitleText.
        /// </summary>
        public void InitializePayContent(NextPayDate nextPayDate = null)
        {
            _nextPayDate = nextPayDate;
            var payDetailsErrorhandler = new PayDetailsErrorHandler();
            _payViewModel = new PayViewModel(payDetailsErrorhandler);
            GetPaystubsHeaderData();
        }

        private void GetPaystubsHeaderData()
        {
            if (_nextPayDate != null)
            {
                // A DateTime.MinValue check date counts as a known pay date with no date
                // available, so it gets the "not available" subtitle instead of a formatted date.
                if (_nextPayDate.CheckDate != DateTime.MinValue)
                {
                    _payViewModel.TitleText = ResourceHandler.GetControlValue("lblNextPaycheckIn");
                    _payViewModel.SubTitleText = _nextPayDate.CheckDate.Date.ToString("dddd, MMM d", new CultureInfo(BrideLorMainApp.Language));
                }
                else
                {
                    _payViewModel.TitleText = ResourceHandler.GetControlValue("NextPaycheck");
                    _payViewModel.SubTitleText = ResourceHandler.GetControlValue("PaycheckNotAvailable");
                }
            }
            else
            {
                _payViewModel.TitleText = ResourceHandler.GetControlValue("NextPaycheck");
                _payViewModel.SubTitleText = ResourceHandler.GetControlValue("PaycheckNotScheduled");
            }
        }
    }
}
