/*
 * Holds the code-behind for the time card details page, along with the plain data classes that
 * describe one day of a time card. TimeCardDetails carries the date, schedule, punches, non-punch
 * hours, other pay and hour groups. Each HourGroup lists LaborCodes under a department, and each
 * LaborCodes entry lists its Earning lines. Most display strings arrive preformatted; only the
 * schedule times and the punch image name are derived on read.
 */
using System;
using System.Collections.Generic;
using BrideLor.Styles;
using BrideLor.Services.Factory;
using RestSharp;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Globalization;
using Telerik.XamarinForms.DataControls.ListView;

namespace BrideLor
{
	public partial class TimeCardDetailsView : ContentPage, ITapLock
	{
		public TimeCardDetailsView()
		{
			InitializeComponent();
		}
	}

	public class TimeCardDetails
    {
		public DateTime Date { get; set; }

        public string DateFormatted { get; set; }

        public string DayOfWeek { get; set; }

		public string ScheduledHoursFormatted { get; set; }

		public DateTime? ScheduleStart { get; set; } 
        
        /// <summary>
        /// Returns an empty string when no start time is set. Otherwise it gives a 12-hour time
        /// with an AM/PM designator in the app's language culture, so 14:05 under en-US reads
        /// "02:05 PM". The culture object is created again on every read.
        /// </summary>
        public string ScheduleStartFormatted
        {
            get
            {
                if(!ScheduleStart.HasValue)
                {
                    return String.Empty;
                }

                return ScheduleStart.Value.ToString("hh:mm tt", new CultureInfo(BrideLorMainApp.Language));
            }
        }

        public DateTime? ScheduleEnd { get; set; }

        /// <summary>
        /// Follows the same rule as ScheduleStartFormatted, applied to ScheduleEnd.
        /// </summary>
        public string ScheduleEndFormatted
        {
            get
            {
                if(!ScheduleEnd.HasValue)
                {
                    return String.Empty;
                }

                return ScheduleEnd.Value.ToString("hh:mm tt", new CultureInfo(BrideLorMainApp.Language));
            }
        }

        public string PunchPairHoursFormatted { get; set; } 

        public IEnumerable<TimeCardDetails_Punch> Punches { get; set; }

		public IEnumerable<Earning> NonPunchHours { get; set; }

        public IEnumerable<Earning> OtherPay { get; set; }

		public IEnumerable<HourGroup> HourGroups { get; set; }
	}

	public class TimeCardDetails_Punch
    {
		public string PunchActivity { get; set; }

		public string PunchType { get; set; }

		public DateTime PunchTime { get; set; }

        /// <summary>
        /// Compares case-insensitively, so "in" or "In" gives "Punch_in". Any other value, such as
        /// "OUT", gives "Punch_Out".
        /// </summary>
        public string PunchImage
        {
            get
            {
                return PunchType.ToUpperInvariant().Equals("IN") ? "Punch_in" : "Punch_Out";
            }
        }
	}

	public class HourGroup
    {
		public string DepartmentName { get; set; }

		public IEnumerable<LaborCodes> LaborCodes { get; set; }
	}

	public class LaborCodes
    {
		/// <summary>
		/// Maps the JSON field "LaborCodes" to this property, because a member cannot share the
		/// name of its enclosing class.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("LaborCodes")]
		public string LaborCodeNames { get; set; }

		public IEnumerable<Earning> Earnings { get; set; }
	}

	public class Earning
    {
		public string EarningCodeName { get; set; }

		public string AmountFormatted { get; set; }
	}

}
