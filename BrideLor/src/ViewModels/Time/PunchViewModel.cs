/*
 * Wraps a Punch model and computes its display date and time once, in the constructor. The date
 * becomes a "today" label, a "yesterday" label or a weekday-month-day string, counted against
 * server time. The time parse also fills PunchDateTime. Both formatters return empty for a blank
 * or MinValue timestamp, and null after logging when parsing throws.
 */
using System;
using System.Globalization;
using BrideLor.Models.Time;

namespace BrideLor.ViewModels.Time
{
    public class PunchViewModel : ViewModelBase
    {
        private readonly Punch _punchModel;
        private string _punchTime;
        private string _punchDate;

        public PunchViewModel(Punch punchModel)
        {
            // A null model is rejected here because both formatters dereference it.
            if (punchModel == null) { throw new ArgumentNullException("punchModel"); }

            _punchModel = punchModel;
            // PunchDateTime is assigned only inside FormatPunchTime, so it keeps its default until
            // the second call.
            PunchDate = FormatPunchDate();
            PunchTime = FormatPunchTime();
        }

        public Punch PunchModel => _punchModel;

        public string PunchTime
        {
            get => _punchTime;
            set
            {
                _punchTime = value;
                OnPropertyChanged(nameof(PunchTime));
            }
        }

        public string PunchDate
        {
            get => _punchDate;
            set
            {
                _punchDate = value;
                OnPropertyChanged(nameof(PunchDate));
            }
        }

        public DateTime PunchDateTime { get; private set; }

        private string FormatPunchDate()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(_punchModel.DateTime))
                {
                    return string.Empty;
                }
                // RoundtripKind keeps the Kind marked in the string; for example a trailing Z
                // gives a UTC value.
                DateTime punchDateTime = DateTime.Parse(_punchModel.DateTime, null, System.Globalization.DateTimeStyles.RoundtripKind);
                if (punchDateTime == DateTime.MinValue)
                {
                    return string.Empty;
                }

                var cultureInfo = new CultureInfo(BrideLorMainApp.Language);
                // Falls back to the device clock when no server time has been recorded, i.e. while
                // ServerTime is still MinValue.
                var currentTime = Util.Instance.ServerTime != DateTime.MinValue ? Util.Instance.ServerTime : DateTime.Now;
                // Counts calendar days, not elapsed hours. Now at 09:00 and a punch at 23:30 the
                // day before gives 1, although they are under 24 hours apart.
                var difference = currentTime.Date.Subtract(punchDateTime.Date).Days;
                
                if(difference == 0)
                {
                    return ResourceHandler.GetControlValue("lblToday");
                }
                if(difference == 1)
                {
                    // The yesterday resource is used as a format string, with the punch time
                    // passed as argument 0.
                    return string.Format(ResourceHandler.GetControlValue("lblYesterday"), punchDateTime);
                }
                else
                {
                    // Differences of 2 or more, and negative ones for punches dated after the
                    // current date, get the weekday-month-day form in the app language.
                    return punchDateTime.ToString("dddd MMM dd", cultureInfo);
                }
            }
            catch(Exception e)
            {
                Logger.ReportException(e);
                return null;
            }
        }

        private string FormatPunchTime()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(_punchModel.DateTime))
                {
                    return string.Empty;
                }

                // When the string contains Z its last character is dropped before parsing. A
                // trailing UTC marker then shows the clock time as written instead of a value
                // converted to local time.
                if (_punchModel.DateTime.ToUpper().Contains("Z"))
                {
                    PunchDateTime = Convert.ToDateTime(_punchModel.DateTime.Substring(0, _punchModel.DateTime.Length - 1));
                }
                else
                {
                    PunchDateTime = Convert.ToDateTime(_punchModel.DateTime);
                }

                if (PunchDateTime == DateTime.MinValue)
                {
                    return string.Empty;
                }

                var cultureInfo = new CultureInfo(BrideLorMainApp.Language);
                // Twelve-hour clock with the culture's AM/PM designator.
                return PunchDateTime.ToString("hh:mm tt", cultureInfo);
            }
            catch(Exception ex)
            {
                Logger.ReportException(ex);
                return null;
            }
        }
    }
}
