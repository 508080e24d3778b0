/*
 * One day of a time-off request as edited in the UI, serialized into request bodies. Hours and its
 * validatable text, HoursFormatted, are kept in step. Setting Hours writes two-decimal text, and
 * assigning a new HoursFormatted object parses its text back into Hours. The constructor creates
 * that object before attaching the hours-range rule, because the rule is added to it. Start and
 * end spans raise change notifications for binding, and the display strings use the app language.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using BrideLor.Validations;
using BrideLor.ViewModels;
using Xamarin.Forms;

namespace BrideLor.Models.TimeOff
{
    public class TimeOffRequestDay : ViewModelBase
	{
		private decimal _hoursFormattedDecimal;
		private decimal _hours;
        private decimal _defaultHours;

		private ValidatableObject<string> _hoursFormatted;

        private bool? _isPartial = false;

		private TimeSpan _startTimeSpan;
        private TimeSpan _endTimeSpan;

        public System.Windows.Input.ICommand ValidateHoursCommand
        {
            get
            {
                return new Command(() =>
                {
                    ValidateHours();
                });
            }
        }

        public TimeOffRequestDay()
		{
            HoursFormatted = new ValidatableObject<string>();

            AddValidations();
		}

		[JsonProperty("date")]
		public DateTime Date { get; set; }

		[JsonProperty("startTime")]
		public DateTime? StartTime { get; set; }
		public TimeSpan StartTimeSpan
		{
			get => _startTimeSpan;
			set
			{
				_startTimeSpan = value;
				OnPropertyChanged(nameof(StartTimeSpan));
			}
		}
		public TimeSpan DefaultStartTimeSpan { get; set; }
		public TimeSpan EndTimeSpan
		{
			get => _endTimeSpan;
			set
			{
				_endTimeSpan = value;
				OnPropertyChanged(nameof(EndTimeSpan));
			}
		}
		public TimeSpan DefaultEndTimeSpan { get; set; }

		[JsonProperty("endTime")]
		public DateTime? EndTime { get; set; }

		[JsonProperty("hours")]
		public decimal Hours
		{
			get => _hours;
            set
            {
                _hours = value;
                // Keeps the validated text in step, so 4 becomes "4.00".
                HoursFormatted.Value = _hours.ToString("#0.00");
            }
		}

        public decimal DefaultHours
		{
			get => _defaultHours;
			set
			{
				_defaultHours = value;
			}
		}

		[JsonProperty("minutes")]
		public int Minutes { get; set; }
		
        [JsonProperty("isPartial")]
		public bool? IsPartial
		{
			// A stored null reads back as false, so callers never get null.
			get => _isPartial ?? false;
			set => _isPartial = value;
		}
		public List<ScheduleInfo> Schedules { get; set; }
		public decimal TotalWorkHours { get; set; }
		public bool HasScheduleOnDay { get; set; }

        public string DayDisplay
        {
            get
            {
                return Date.ToString("dddd", new CultureInfo(BrideLorMainApp.Language));
            }
        }

        public string DateDisplay
        {
            get
            {
                return Date.ToString("MMM dd", new CultureInfo(BrideLorMainApp.Language));
            }
        }

        public string TimeOffSpanDisplay
        {
            get
            {
                // A missing end leaves that side blank around the dash, as in "09:00 AM – ".
                return StartTime?.ToString("hh:mm tt", new CultureInfo(BrideLorMainApp.Language)) + " – " +
                       EndTime?.ToString("hh:mm tt", new CultureInfo(BrideLorMainApp.Language));
            }
        }

		public ValidatableObject<string> HoursFormatted
		{
			get => _hoursFormatted; 
			set
			{
				_hoursFormatted = value;
				// Parsing uses the invariant culture. Text that fails to parse, including a null
				// value on a fresh object, sets Hours to 0. Editing Value later does not change
				// Hours; only replacing the object does.
				decimal.TryParse(_hoursFormatted.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out _hoursFormattedDecimal);
				_hours = _hoursFormattedDecimal;
			}
		}

		private void AddValidations()
		{
			_hoursFormatted.Validations.Add(new TORHoursRangeRule<string>
            { 
				ValidationMessage = ResourceHandler.GetPropertyValue("lblHoursWithinRangeRequired")
			});
		}
		/// <summary>
		/// Runs the hours-range rule added in the constructor against the current text.
		/// ValidateHoursCommand calls this and discards the result.
		/// </summary>
		public bool ValidateHours()
		{

			bool isValidHours = _hoursFormatted.Validate();

			return isValidHours;
		}

		/// <summary>
		/// A scheduled shift on the day. IsImpactedByTimeOff notifies bound views when it changes,
		/// and Times and Hours hold display text.
		/// </summary>
		public class ScheduleInfo : ViewModelBase
		{
			private bool _isImpactedByTimeOff;

			public bool IsImpactedByTimeOff
			{
                get => _isImpactedByTimeOff;
                set
				{
					_isImpactedByTimeOff = value;
					OnPropertyChanged(nameof(IsImpactedByTimeOff));
				}
			}
			public DateTime StartTime { get; set; }
            public DateTime EndTime { get; set; }
            public decimal TotalWorkHours { get; set; }
			public string Times { get; set; }
			public string Hours { get; set; }
		}
	}
}
