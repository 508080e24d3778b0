using System;
using BrideLor.Models;

namespace BrideLor.ViewModels.PayDetails
{
    /// <summary>
    /// ViewModel for a <see cref="BrideLor.Views.PayDetails.PayDetailSummaryCell"/>
    /// </summary>
    public class PayDetailSummaryViewModel : ViewModelBase, IPayDetailSummaryViewModel
    {
        #region Properties
        /// <summary>
        /// Readonly string representing the hours column header
        /// </summary>
        /// <value></value>
        public string HoursLabel => ResourceHandler.GetPropertyValue("lblHours")?.ToUpper();
        /// <summary>
        /// The "?." leaves a label null instead of throwing when the resource lookup returns null.
        /// Upper-casing uses the current culture.
        /// </summary>
        public string AmountLabel => ResourceHandler.GetPropertyValue("lblAmount")?.ToUpper();
        public string RateLabel => ResourceHandler.GetPropertyValue("lblRate")?.ToUpper();

        /// <summary>
        /// Readonly PayDetailSummary model that this model represents
        /// </summary>
        /// <value></value>
        public PayDetailSummary Summary { get; }


        /// <summary>
        /// The summary's left-justified header
        /// </summary>
        /// <value></value>
        public string Header { get; }


        /// <summary>
        /// The summary's rate
        /// </summary>
        /// <value></value>
        public string Rate { get; }


        /// <summary>
        /// The number of hours
        /// </summary>
        /// <value></value>
        public string Hours { get; }


        /// <summary>
        /// The earnings amount
        /// </summary>
        /// <value></value>
        public string Amount { get; }
        #endregion


        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PayDetailSummaryViewModel"/> class.
        /// </summary>
        /// <param name="header">Header.</param>
        /// <param name="summary">Summary.</param>
        public PayDetailSummaryViewModel(string header, PayDetailSummary summary)
        {
            // Only the summary is required; a null header is stored as is.
            if (summary == null)
                throw new ArgumentNullException(nameof(summary));

            Summary = summary;
            Header = header;
            // The "F" format uses the current culture's default decimal digits; a null rate or
            // null hours shows as zero.
            Rate = Summary.Rate.GetValueOrDefault(decimal.Zero).ToString("F");
            Hours = Summary.Hours.GetValueOrDefault(decimal.Zero).ToString("F");
            // A null amount is formatted as zero.
            Amount = BrideLor.Helpers.DateTimeHelper.Get_enUS_FormattedNumberString(Summary.Amount.GetValueOrDefault());
        }
        #endregion
    }
}
