/*
 * Carries one notification sent to an employee and builds its display labels. These are a day
 * label (today, yesterday, or a humanized phrase relative to today) and two date strings in the
 * app language culture.
 */
using System;
using System.Globalization;
using Humanizer;

namespace BrideLor
{
	// Employee notification model
	public class EmployeeNotification
	{

		public Guid Id { get; set; }

		public string NotificationType { get; set; }

		public DateTime NotificationSentDateTime { get; set; }

		public string Message { get; set; }

		public string MessageDetail { get; set; }

		public string TargetUrlFormat { get; set; }

		public int ClientId { get; set; }

		public long EmployeeId { get; set; }

		public string InitiatedByUserName { get; set; }

		public string DisplayDayFormatted
		{
			get
			{
				if (DateTime.Now.Date == NotificationSentDateTime.Date)
					return $"{ResourceHandler.GetPropertyValue("lblToday").Trim()} -";

				// Whole days between the dates. For example, a notification sent on the 9th and
				// viewed on the 10th gives 1. A future date gives a negative count and falls
				// through to Humanize.
				if ((int)(DateTime.Now.Date - NotificationSentDateTime.Date).TotalDays == 1)
					return $"{ResourceHandler.GetPropertyValue("lblYesterday").Trim()} -";

				return NotificationSentDateTime.Date.Humanize(false, DateTime.Now.Date, _culture) + "  - ";
			}
		}

		/// <summary>
		/// Field initializers run before any property is read, so DisplayDayFormatted above can use
		/// this culture.
		/// </summary>
		private readonly CultureInfo _culture = new CultureInfo(BrideLorMainApp.Language);
		public string DisplayDateTime => NotificationSentDateTime.ToString("MMM dd, yyyy", _culture);
		public string DisplayDetailsDateTime => NotificationSentDateTime.ToString("g", _culture);
	}
}
