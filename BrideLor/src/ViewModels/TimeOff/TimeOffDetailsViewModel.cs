/*
 * Converts a time-off request model into display text. Date ranges render as "start  -  end" in
 * three formats, and single days render as one date. The status is kept upper-cased and also in
 * title case, with " Approval" added for pending. Hours are shown as a short decimal or as
 * hours-and-minutes text. Only the status strings have change-notifying setters.
 */
using Humanizer;
using BrideLor.Models.TimeOff;
using System;
using System.Globalization;

namespace BrideLor.ViewModels.TimeOff
{
    /// <summary>
    /// View model for one time-off request. It fixes all display strings once, in the constructor,
    /// using the culture named by BrideLorMainApp.Language. A null request throws
    /// ArgumentNullException.
    /// </summary>
    public class TimeOffDetailsViewModel : ViewModelBase
    {
        private readonly TimeOffRequestsModel _timeOff;

        /// <summary>
        /// Used for the long range text; single days use the culture's "D" long date pattern
        /// instead.
        /// </summary>
        private const string _dateFormat = "ddd MMM dd, yyyy";
        private const string _newTimeOffDateFormat = "dddd, MMM dd";
        private string _timeOffStatus;
        private string _timeOffStatusSentenceCased;
        private const string PENDING = "PENDING";

        public TimeOffDetailsViewModel(TimeOffRequestsModel timeOff)
        {
            if (timeOff == null)
            {
                throw new ArgumentNullException(nameof(timeOff));
            }

            _timeOff = timeOff;
            // Setting the property both raises change notification and fills _timeOffStatus, which
            // the title-case step at the end of the constructor reads.
            TimeOffStatus = _timeOff.StatusCode.ToUpper();

            // Compares full DateTime values, so two times on the same day still count as a range.
            if (_timeOff.FromDate != _timeOff.ToDate)
            {
                TimeOffDateFormatted = _timeOff.FromDate.ToString(_dateFormat, new CultureInfo(BrideLorMainApp.Language)) + "  -  " + _timeOff.ToDate.ToString(_dateFormat, new CultureInfo(BrideLorMainApp.Language));
            }
            else
            {
                TimeOffDateFormatted = _timeOff.FromDate.ToString("D", new CultureInfo(BrideLorMainApp.Language));
            }

            if(_timeOff.FromDate != _timeOff.ToDate)
            {
                NewTimeOffShortDateFormatted = _timeOff.FromDate.ToString("ddd MMM dd", new CultureInfo(BrideLorMainApp.Language)) + "  -  " + _timeOff.ToDate.ToString("ddd MMM dd", new CultureInfo(BrideLorMainApp.Language));
                NewTimeOffDateFormatted = _timeOff.FromDate.ToString(_newTimeOffDateFormat, new CultureInfo(BrideLorMainApp.Language)) + "  -  " + _timeOff.ToDate.ToString(_newTimeOffDateFormat, new CultureInfo(BrideLorMainApp.Language));
            }
            else
            {
                NewTimeOffShortDateFormatted = _timeOff.FromDate.ToString("ddd MMM dd", new CultureInfo(BrideLorMainApp.Language));
                NewTimeOffDateFormatted = _timeOff.FromDate.ToString(_newTimeOffDateFormat, new CultureInfo(BrideLorMainApp.Language));
            }

            // Humanizer lower-cases and then title-cases the status, so "PENDING" becomes "Pending
            // Approval" and "APPROVED" becomes "Approved". The PENDING test matches because the
            // status was upper-cased above.
            TimeOffStatusSentenceCased = _timeOffStatus.Transform(To.LowerCase, To.TitleCase)
                + (_timeOffStatus == PENDING ? " Approval" : "");
        }

        public string TimeOffStatusSentenceCased
        {
            get => _timeOffStatusSentenceCased;
            set
            {
                _timeOffStatusSentenceCased = value;
                OnPropertyChanged(nameof(TimeOffStatusSentenceCased));
            }
        }

        public string NewTimeOffShortDateFormatted { get; set; }
        public string NewTimeOffDateFormatted { get; set; }
        public string TimeOffRequestId => _timeOff.TimeOffRequestId;
        public DateTime TimeOffDate => _timeOff.FromDate;
        public string TimeOffDateFormatted { get; set; }
        public decimal HoursTaken => _timeOff.TotalHours;
        /// <summary>
        /// "#0.##" keeps up to two decimals, so 7.5 gives "7.5 " and 8 gives "8 ", each with a
        /// trailing space.
        /// </summary>
        public string HoursTakenAsFormattedDecimal => _timeOff.TotalHours.ToString("#0.##", new CultureInfo(BrideLorMainApp.Language)) + " ";

        /// <summary>
        /// Reads HoursFormatted as "hours:minutes". Text whose hour part has no "hr" gets units
        /// added: "1:30" gives "1 hr :30 mins" and "7:15" gives "7 hrs :15 mins". Text that already
        /// contains "hr" is returned unchanged.
        /// </summary>
        public string HoursTakenFormatted
        {
            get
            {
                if (!_timeOff.HoursFormatted.Split(':')[0].Contains("hrs")
                && !_timeOff.HoursFormatted.Split(':')[0].Contains("hr"))
                {
                    return _timeOff.HoursFormatted.Split(':')[0] + (_timeOff.HoursFormatted.Split(':')[0]
                        == "1" ? " hr :"
                        : " hrs :") + _timeOff.HoursFormatted.Split(':')[1] + " mins";
                }
                else
                {
                    return _timeOff.HoursFormatted;
                }
            }
        }

        public string TimeOffStatus
        {
            get => _timeOffStatus;
            set
            {
                _timeOffStatus = value;
                OnPropertyChanged(nameof(TimeOffStatus));
            }
        }

        public string TimeOffBenefitCode => _timeOff.BenefitCode;
        /// <summary>
        /// Returns null rather than throwing when BenefitCode is null.
        /// </summary>
        public string TimeOffBenefitCodeUpperCased => _timeOff.BenefitCode?.ToUpper();
        public DateTime TimeOffToDate => _timeOff.ToDate;
    }
}
