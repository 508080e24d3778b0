/*
 * Holds one employee's time-off request for a manager's review list and builds its display text:
 * date range, hours, localized status with its update date, benefit code, and how long ago it was
 * submitted. Formatting uses a culture captured at construction and resource strings looked up
 * through ResourceHandler.
 */
using BrideLor.Helpers;
using System;
using System.Globalization;

namespace BrideLor.Models.ManageTimeOff
{
	public class ManageTimeOffRequest
	{
		public Guid TimeOffRequestId { get; set; }
		public string BenefitCode { get; set; }
		public string BenefitId { get; set; }
		public string StatusCode { get; set; }
		public DateTime CreateDate { get; set; }
		public DateTime FromDate { get; set; }
		public DateTime ToDate { get; set; }
		public decimal TotalHours { get; set; }
		public Guid EmployeeId { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string MiddleName { get; set; }

		public DateTime TenureDate { get; set; }
		public decimal? BalanceHours { get; set; }
		public DateTime? StatusUpdateTime { get; set; }

		public string EmployeeName => FirstName + " " + LastName;
		/// <summary>
		/// Captured once per instance, so a later change to BrideLorMainApp.Language only affects
		/// requests created afterwards.
		/// </summary>
		private CultureInfo _culture = new CultureInfo(BrideLorMainApp.Language);

		public string TimeOffDateFormatted
		{
			get
			{
				string dates;

				// The first branch needs the full DateTime, time included, to match. It gives one
				// day such as "Mar 05". A range within one month, like Mar 05 to Mar 09, gives
				// "Mar 05 - 09". Any other range, including one across months or years, names both
				// months.
				if (FromDate == ToDate)
				{
					dates = FromDate.ToString("MMM dd", _culture) ?? "";
				}
				else if (FromDate.Year == ToDate.Year && FromDate.Month == ToDate.Month && FromDate.Date.Day < ToDate.Date.Day)
				{
					dates = FromDate.ToString("MMM dd", _culture) + " - " + ToDate.ToString("dd");
				}
				else
				{
					dates = FromDate.ToString("MMM dd", _culture) + " - " + ToDate.ToString("MMM dd", _culture);
				}

                return dates;
			}
		}

		public string HoursTakenFormatted
		{
			get
			{
				var hours = ResourceHandler.GetPropertyValue("lblHours").ToLower();
				// Whole values drop their decimals, so 8.00 prints as "8", then the lowercased
				// lblHours text, then ", ". A fractional value such as 7.5 keeps its decimal
				// digits.
				if(TotalHours % 1 == 0)
				{
					return string.Format("{0} {1}, ", (int)TotalHours, hours );
				}
				else
				{
					return string.Format("{0} {1}, ", TotalHours, hours );
				}
			}
		}
		public string StatusFormatted
		{
            get
			{
                var status = ResourceHandler.GetPropertyValue("lbl" + StatusCode); //lblPending, lblApproved, etc.

				// When an update time exists, it is appended as MM/dd/yy. Otherwise the status is
				// returned alone, or an empty string if the lookup gave null.
				if (StatusUpdateTime.HasValue)
				{
                    var statusUpdateTime = Convert.ToDateTime(StatusUpdateTime).ToString("MM/dd/yy", _culture);
					return status + " " + statusUpdateTime;
				}
				return status ?? "";
			}
		}

        public bool IsNotPending
        {
            get => StatusCode != "Pending";
        }

        public string BenefitCodeFormatted
		{
			get
			{
				// BenefitCode is filled from BenefitId on the first read that finds it empty, and
				// the result is stored in the property.
				if (string.IsNullOrEmpty(BenefitCode))
				{
					BenefitCode = BenefitCodeHelper.GetBenefitCode(BenefitId);
				}

				return BenefitCode;
			}
		}

		/// <summary>
		///  Example: #### days ago, Yesterday, Today
		/// </summary>
		public string WhenSubmitted
        {
            get
            {
                // Counts calendar days and ignores the time of day, so a request created yesterday
                // at 23:59 gives 1. Any other count, including a negative one for a future date,
                // goes into the formatted default.
                int daysAgo = (DateTime.Now.Date - CreateDate.Date).Days;
                switch(daysAgo)
                {
                    case 0:
                        return ResourceHandler.GetPropertyValue("lblSubmittedToday");
                    case 1:
                        return ResourceHandler.GetPropertyValue("lblSubmittedYesterday");
                    default:
                        return string.Format(ResourceHandler.GetPropertyValue("lblSubmittedBeforeYesterday"), daysAgo);
                }
            }
        }
	}
}
