/*
 * Xamarin.Forms value converters that bindings use to turn raw model values into display values.
 * They cover event-args pass-throughs, the first validation error, localized status labels from
 * ResourceHandler, parsed punch times, tenure and elapsed-day text, and time-off hour
 * descriptions, plus a boolean negation and an image-source lookup. Every converter is one-way,
 * and its ConvertBack throws. The data converters wrap their work in try/catch, report any
 * exception through Logger.ReportException and return null, so a bad value blanks the bound field
 * instead of throwing. The event-args, validation, negation and image converters have no such
 * guard.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace BrideLor.Converters
{
    public class ItemTappedEventArgsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Passes the binding value through typed as ItemTappedEventArgs. A value of any other
            // type becomes null through the as cast instead of throwing.
            return value as ItemTappedEventArgs;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class TextChangedEventArgsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Same pass-through as the tap converter, here for TextChangedEventArgs; any other
            // type yields null.
            return value as TextChangedEventArgs;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class FirstValidationErrorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be an ICollection<String>. A null value, a value of another type (the
            // as cast yields null) or an empty collection all give null, so the bound label shows
            // nothing when there are no errors.
            var allErrors = value as ICollection<String>;

            if (allErrors == null || !(allErrors.Count > 0))
                return null;

            // Only the first error is shown, in the collection's enumeration order.
            return allErrors.ElementAt(0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class PunchPendingStatusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Trim and ToUpper normalise the code, so " in " or "Auto" still match; ToUpper
                // uses the current culture. A null value makes Trim throw, and the catch turns
                // that into a logged null.
                string statusValue = ((string)value).Trim().ToUpper();

                if (statusValue.Equals("AUTO"))
                {
                    statusValue = ResourceHandler.GetControlValue("lblPENDING");
                }
                else if (statusValue.Equals("IN"))
                {
                    statusValue = ResourceHandler.GetControlValue("lblIN");
                }
                else if (statusValue.Equals("OUT"))
                {
                    statusValue = ResourceHandler.GetControlValue("lblOUT");
                }

                // Codes other than AUTO, IN and OUT are returned trimmed and upper-cased but not
                // localized, so " lunch" becomes "LUNCH".
                return statusValue;
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class PunchTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // RoundtripKind keeps the kind the text states: a trailing Z gives a Utc DateTime,
                // an explicit offset gives a Local one, and no zone gives Unspecified. The null
                // provider means the current culture's formats are used. Unparseable or null text
                // is logged and yields null.
                return DateTime.Parse((string)value, null, System.Globalization.DateTimeStyles.RoundtripKind);
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class TenureDateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                DateTime hireDate = (DateTime) value;
                // Counts calendar months between the hire month and the current month and ignores
                // the day of the month, so a hire on the 31st counts as one month on the 1st of
                // the next month. Math.Abs makes a future hire date count like a past one.
                // Example: hired in month 3, now month 1 two years later: (1 - 3) + 12 * 2 = 22,
                // which is 1 year and 10 months.
                int totalMonths = (Math.Abs((DateTime.Now.Month - hireDate.Month) + 12 * (DateTime.Now.Year - hireDate.Year)));
                int totalYears = totalMonths / 12;
                int totalRemainingMonths = totalMonths % 12;

                string year = ResourceHandler.GetPropertyValue("lblYear");

                // The plural year form appends "s" to the lblYear text, while months use separate
                // lblMonths and lblMonth labels. A part that is zero becomes an empty string.
                string yearsString = totalYears > 0 ? (totalYears > 1 ? String.Format("{0} {1}s", totalYears, year) : String.Format("{0} {1}", totalYears, year)) : "";
                string monthsString = totalRemainingMonths > 0 ? (totalRemainingMonths > 1 ? String.Format("{0} {1}", totalRemainingMonths, ResourceHandler.GetPropertyValue("lblMonths")) : String.Format("{0} {1}", totalRemainingMonths, ResourceHandler.GetPropertyValue("lblMonth"))) : "";

                // With years present, the two parts are joined by a space, so whole years with
                // zero months end in a trailing space. Under one month, both parts are empty and
                // the result is the empty string.
                if (!string.IsNullOrEmpty(yearsString))
                {
                    return yearsString + " " + monthsString;
                }
                else
                {
                    return monthsString;
                }
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class TimeDurationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                DateTime lastSeen = (DateTime)value;
		        // Days are whole 24-hour periods since lastSeen, truncated toward zero, not
		        // calendar days. For example, 36 hours ago gives 1.5, truncated to 1, which shows
		        // "yesterday". Twenty hours ago is still today, even if it fell on the previous
		        // date.
		        double totalDays = (DateTime.Now - lastSeen).TotalDays;
                int days = (int)totalDays;
                // A future lastSeen gives a zero or negative count and is also shown as today.
                if (days <= 0)
                {
                    return ResourceHandler.GetPropertyValue("lblToday");
                }
                if (days == 1)
                {
                    return ResourceHandler.GetPropertyValue("lblYesterday");
                }
                // Two or more days give the number, a space and the lblDaysAgo text.
                return $"{days} {ResourceHandler.GetPropertyValue("lblDaysAgo")}";
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class TimeOffRequestHoursConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Parsed with the current culture; a non-numeric or null string is logged and
                // gives null.
                decimal hoursDecimalValue = decimal.Parse((string)value);

                // Exact-frame case: whole multiples of 4 hours up to 12, or multiples of 8 above
                // 12. So 4, 8, 12, 16, 24 and 32 qualify, while 20 and 28 do not.
                if (hoursDecimalValue >= 4 && hoursDecimalValue % 4 == 0 && (hoursDecimalValue <= 12 || hoursDecimalValue % 8 == 0))
                {
                    // The (int) cast applies to the hours before the division, so this is integer
                    // division: 12 hours gives 3 frames.
                    int totalTimeOffFrames = (int)hoursDecimalValue / 4;

                    if (totalTimeOffFrames == 1)
                    {
                        return ResourceHandler.GetControlValue("lblHalfDay");
                    }
                    if (totalTimeOffFrames == 2)
                    {
                        return ResourceHandler.GetControlValue("lblAllDay");
                    }
                    if (totalTimeOffFrames == 3)
                    {
                        return ResourceHandler.GetControlValue("lblOverAllDay");
                    }

                    // Four or more frames here always come from a multiple of 8 hours, so halving
                    // gives whole days. For example, 16 hours is 4 frames, or 2 days, returned as
                    // "2" directly followed by the lblDays text.
                    int totalTimeOffDays = totalTimeOffFrames / 2;

                    return totalTimeOffDays.ToString() + ResourceHandler.GetControlValue("lblDays");
                }

                // The remaining inputs are not exact frames. Under 8 hours the fraction is
                // dropped, so 6.5 becomes "6" followed by lblHrs; zero and negative values also
                // land here.
                if (hoursDecimalValue < 8)
                {
                    return ((int)hoursDecimalValue).ToString() + ResourceHandler.GetControlValue("lblHrs");
                }

                // From 8 hours up, the result is whole days plus leftover hours. Two halvings give
                // days as (int)hours / 8, and the remainder is hours mod 8, truncated. Example: 20
                // hours gives 5 frames, 2 days and 4 hours; 10 hours gives 2 frames, 1 day and 2
                // hours. The parts are concatenated with no separators.
                int totalTimeOffFramesWithRemaining = (int)hoursDecimalValue / 4;
                // The plural day label starts at 4 frames, which is 16 hours or more.
                string daysText = totalTimeOffFramesWithRemaining >= 4 ? ResourceHandler.GetControlValue("lblDays") : ResourceHandler.GetControlValue("lblDay");

                int totalTimeOffDaysWithRemaining = totalTimeOffFramesWithRemaining / 2;
                int remainingHours = (int)(hoursDecimalValue % 8);

                return totalTimeOffDaysWithRemaining.ToString() + daysText + remainingHours.ToString() + ResourceHandler.GetControlValue("lblHrs");
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class TimeOffStatusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Same normalisation as the punch status converter; a null value makes Trim throw
                // into the logged-null path.
                string statusValue = ((string) value).Trim().ToUpper();

                if (statusValue.Equals("PENDING"))
                {
                    statusValue = ResourceHandler.GetControlValue("lblPENDING");
                }
                else if (statusValue.Equals("APPROVED"))
                {
                    statusValue = ResourceHandler.GetControlValue("lblAPPROVED");
                }
                else if (statusValue.Equals("DENIED"))
                {
                    statusValue = ResourceHandler.GetControlValue("lblDENIED");
                }
                else if (statusValue.Equals("REQUEST PENDING"))
                {
                    statusValue = ResourceHandler.GetControlValue("lblREQUESTPENDING");
                }
                else if (statusValue.Equals("REMOVAL PENDING"))
                {
                    statusValue = ResourceHandler.GetControlValue("lblREMOVALPENDING");
                }

                // Statuses that match none of the five codes come back trimmed and upper-cased,
                // not localized.
                return statusValue;
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class BooleanNegationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Rejects binding to a non-bool target with InvalidOperationException. A null or
            // non-bool value fails the unboxing cast, and that exception is not caught.
            if (targetType != typeof(bool))
                throw new InvalidOperationException("The target must be a boolean");

            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class ImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            // A non-string value fails the cast with InvalidCastException; a string is handed
            // unchanged to the helper.
            return Helpers.ImageResourceExtension.GetGenericImageSource((string)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
