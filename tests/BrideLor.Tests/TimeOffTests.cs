/*
 * Covers time off from two sides: host runs that sign in seeded users and check the Time Off and
 * Calendar screens, and direct calls into the server's TimeOffBook and the app's hours rule.
 * Expected dates are computed from DateTime.Today with Day and Monday, so the text moves with the
 * run date. Runs that change requests leave their changes in the shared Store.
 * ARequestOfAPolicyWithoutABalanceOpens adds a record directly and removes it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ApiServer;
using BrideLor.Validations;
using Xunit;
using static BrideLor.Tests.Phone;

namespace BrideLor.Tests
{
    [Collection("app")]
    public class TimeOffTests
    {
        static string Day(int inDays, string format) => DateTime.Today.AddDays(inDays).ToString(format);

        /// <summary>The first Monday at least the given number of days away.</summary>
        static DateTime Monday(int atLeastInDays)
        {
            // Starts at the minimum distance and walks forward one day at a time, so the result is
            // 0 to 6 days later. With today a Wednesday, Monday(7) lands on next Wednesday, adds 5
            // more days and returns the Monday 12 days out. A start that is already a Monday is
            // returned unchanged.
            var date = DateTime.Today.AddDays(atLeastInDays);
            while (date.DayOfWeek != DayOfWeek.Monday)
                date = date.AddDays(1);
            return date;
        }

        [Fact]
        public void BalancesAndRequestsShowForTheTODUser()
        {
            var screen = Phone.Run(As("toduser", "tap Time Off"));

            Assert.Contains("== TimeOffView", screen);
            Assert.Contains("[PICKER pickerPolicies: Vacation]", screen);
            Assert.Contains("32 hrs", screen);
            // The approved request is expected on days 10 and 11 from today, as a range joined by
            // two spaces, a dash and two spaces, followed by its 16 hours.
            Assert.Contains("- Approved | " + Day(10, "ddd MMM dd, yyyy") + "  -  " + Day(11, "ddd MMM dd, yyyy") + " | 16 hrs :00 mins", screen);
        }

        [Fact]
        public void ARequestWithScheduledHoursIsStoredAsPending()
        {
            // No hours are typed, so the 10 total hours on the pending card are the ones the page
            // fills in for that Monday.
            var monday = Monday(7);
            var screen = Phone.Run(As("accrualsuser", "tap Time Off", "tap RequestTimeOff",
                "type fromDatePicker " + monday.ToString("yyyy-MM-dd"), "type NoteEditor Conference", "tap Submit"));

            Assert.Contains("== NewTimeOffView", screen);
            Assert.Contains("PTO  |  10 Total Hours\n" + monday.ToString("ddd MMM dd") + "\nPending Approval", screen);
        }

        [Fact]
        public void HoursOutOfRangeAreRefused()
        {
            var screen = Phone.Run(As("accrualsuser", "tap Time Off", "tap RequestTimeOff",
                "type fromDatePicker " + Monday(60).ToString("yyyy-MM-dd"), "type HoursFormatted 30", "tap Submit"));

            Assert.Contains("Enter more than 0 and at most 24 hours.", screen);
            // The alert carries the same text TimeOffBook.Check returns for hours out of range,
            // while the line above is the field's own message; the form stays open.
            Assert.Contains("[ALERT Error: Hours for each day must be more than 0 and at most 24.]", screen);
            Assert.Contains("== NewRequestTimeOff", screen);
        }

        // Hours that are no number fall back to the day's scheduled hours once the field is left.
        [Fact]
        public void UnreadableHoursFallBackToTheDaysHours()
        {
            var screen = Phone.Run(As("accrualsuser", "tap Time Off", "tap RequestTimeOff",
                "type fromDatePicker " + Monday(60).ToString("yyyy-MM-dd"), "type HoursFormatted abc"));

            Assert.Contains("[FIELD HoursFormatted: 8.00]", screen);
        }

        [Fact]
        public void AnEndBeforeTheStartMovesTheStart()
        {
            // The end is set three days before a Monday, which is a Friday. The page is expected
            // to move the start to that Friday, so the long form of the original Monday no longer
            // appears.
            var from = Monday(70);
            var screen = Phone.Run(As("toduser", "tap Time Off", "tap RequestTimeOff",
                "type fromDatePicker " + from.ToString("yyyy-MM-dd"), "type toDatePicker " + from.AddDays(-3).ToString("yyyy-MM-dd")));

            Assert.Contains("[DATE fromDatePicker: " + from.AddDays(-3).ToString("MMM dd") + "]", screen);
            Assert.Contains(from.AddDays(-3).ToString("dddd, MMM dd, yyyy"), screen);
            Assert.DoesNotContain(from.ToString("dddd, MMM dd, yyyy"), screen);
        }

        [Fact]
        public void AOneDayRequestPickedByItsStartAloneIsStored()
        {
            var day = Monday(49);
            var screen = Phone.Run(As("toduser", "tap Time Off", "tap RequestTimeOff",
                "type fromDatePicker " + day.ToString("yyyy-MM-dd"), "type ptoPolicies SICK", "type entryTotalHours 8", "tap Submit"));

            Assert.Contains("- Request pending | " + day.ToString("dddd, MMMM d, yyyy") + " | 8 hrs :00 mins", screen);
        }

        [Fact]
        public void APendingRequestIsEdited()
        {
            // Opens the pending request listed with 20 total hours, deletes a day and resubmits.
            // Afterwards day 41 stands alone and no range starting on day 40 is left.
            var screen = Phone.Run(As("accrualsuser", "tap Time Off", "tap PTO  |  20 Total Hours", "tap deleteDay", "tap Submit"));

            Assert.Contains("== NewTimeOffView", screen);
            Assert.DoesNotContain("PTO  |  20 Total Hours", screen);
            Assert.Contains(Day(41, "ddd MMM dd"), screen);
            Assert.DoesNotContain(Day(40, "ddd MMM dd") + "  -  ", screen);
        }

        // A request whose policy has no balance any more still opens for editing.
        [Fact]
        public void ARequestOfAPolicyWithoutABalanceOpens()
        {
            var day = DateTime.Today.AddDays(50);
            var request = new TimeOffRecord
            {
                Id = Guid.NewGuid().ToString(), BenefitId = "6f0c2a3e-1b1a-4c55-9a0e-0000000000cf", Status = "Pending", Created = DateTime.Today,
                Days = { new DayBody { Date = day, Hours = 8 } }, Comments = { new CommentReply { Comment = "Jury duty", Source = "Employee", TimeStamp = DateTime.Today } },
            };
            // The shared store is changed only inside Store.Current.Sync, and the record goes to
            // the same employee entry the finally block removes it from.
            lock (Store.Current.Sync)
                Store.Current.TimeOff.Find(1001, 20602).Requests.Add(request);
            string screen;
            // The finally block removes the record even when the run throws, so no other test in
            // the collection sees it.
            try
            {
                screen = Phone.Run(As("accrualsuser", "tap Time Off", "tap |  8 Total Hours"));
            }
            finally
            {
                lock (Store.Current.Sync)
                    Store.Current.TimeOff.Find(1001, 20602).Requests.Remove(request);
            }

            Assert.Contains("== NewRequestTimeOff", screen);
            Assert.Contains("[FIELD HoursFormatted: 8.00]", screen);
            Assert.Contains("Jury duty", screen);
        }

        [Fact]
        public void AnApprovedRequestIsWithdrawnAndPendingOneCanceled()
        {
            var approved = Day(21, "dddd, MMMM d, yyyy");
            var pending = Day(30, "dddd, MMMM d, yyyy");
            // Each Phone.Run is a fresh phone, but the server's store is shared. The two later
            // sign-ins therefore see what these two runs changed: first Removal pending, later
            // CANCELED.
            var withdrawn = Phone.Run(As("todbalance", "tap Time Off", "tap " + approved, "type NoteEditor Plans changed", "tap btnRemoveOrCancelPTO", "tap Yes"));
            var canceled = Phone.Run(As("toduser", "tap Time Off", "tap " + pending, "tap RemoveLabel", "tap Yes"));
            var withdrawnLater = Phone.Run(As("todbalance", "tap Time Off"));
            var canceledLater = Phone.Run(As("toduser", "tap Time Off"));

            Assert.Contains("- Removal pending | " + approved, withdrawn);
            Assert.Contains("- Removal pending | " + pending, canceled);
            Assert.Contains("- CANCELED | " + approved, withdrawnLater);
            Assert.Contains("40 hrs\nAVAILABLE", withdrawnLater);
            Assert.Contains("- CANCELED | " + pending, canceledLater);
        }

        [Fact]
        public void TheCalendarMovesBetweenMonthsShowsShiftsPaydaysAndTimeOffAndOpensThem()
        {
            var next = DateTime.Today.AddMonths(1);
            // The first day of next month is what the month view shows after one NextMonthChevron
            // tap, and what Request Time Off prefills.
            var first = new DateTime(next.Year, next.Month, 1);
            var screens = Phone.RunScreens(As("employee", "tap Calendar", "tap Month", "tap NextMonthChevron", "tap Request Time Off", "back", "tap List", "tap Month", "type EventCalendar " + Day(21, "yyyy-MM-dd"), "tap Approved"));
            var month = screens.First(s => s.StartsWith("> tap NextMonthChevron"));
            var list = screens.First(s => s.StartsWith("> tap List"));
            var day = screens.First(s => s.StartsWith("> type EventCalendar"));

            Assert.Contains(first.ToString("MMMM").ToUpper() + "\n" + first.Year, month);
            Assert.Contains(first.ToString("dddd") + "\n" + first.ToString("MMM dd"), month);
            // The date picker is expected in the en-US short form (month/day/year without leading
            // zeros) whatever the test machine's culture.
            Assert.Contains("[DATE fromDatePicker: " + first.ToString("d", CultureInfo.GetCultureInfo("en-US")) + "]", screens.First(s => s.StartsWith("> tap Request Time Off")));
            Assert.Contains("- Shift | ", list);
            Assert.Contains("- Payday | ", list);
            Assert.Contains("- Time Off | " + Day(21, "ddd, MMM d") + " · Paid Time Off · 8 hrs", list);
            Assert.Contains("- Approved | Time Off | ", day);
            Assert.Contains("== NewTimeOffDetailsView", screens.Last());
        }

        [Fact]
        public void TheCalendarMovesNoFurtherThanAYearAhead()
        {
            // Twelve taps from the current month reach the same month next year. The header then
            // shows that month, and the view no longer offers NextMonthChevron.
            var screen = Phone.Run(As("employee", new[] { "tap Calendar", "tap Month" }.Concat(Enumerable.Repeat("tap NextMonthChevron", 12)).ToArray()));
            var last = DateTime.Today.AddYears(1);

            Assert.Contains(last.ToString("MMMM").ToUpper() + "\n" + last.Year, screen);
            Assert.Contains("[IMAGE PrevMonthChevron]", screen);
            Assert.DoesNotContain("[IMAGE NextMonthChevron]", screen);
        }

        [Fact]
        public void TheHoursRuleTakesMoreThanZeroUpToTwentyFour()
        {
            // The bounds are exclusive at 0 and inclusive at 24: 24 passes, while 24.5 and 0 fail.
            // Text that is not a number, blank included, fails too.
            var rule = new TORHoursRangeRule<string>();

            Assert.True(rule.Check("8"));
            Assert.True(rule.Check("24"));
            Assert.False(rule.Check("0"));
            Assert.False(rule.Check("24.5"));
            Assert.False(rule.Check("-2"));
            Assert.False(rule.Check("eight"));
            Assert.False(rule.Check(" "));
        }

        [Fact]
        public void TheServerRefusesBadRequests()
        {
            var benefit = new TimeOffBenefit { BenefitId = "b" };
            var day = DateTime.Today.AddDays(5);

            // Check returns null for an acceptable request and otherwise a single message. The
            // unknown-policy case pairs a null benefit with an otherwise good day.
            Assert.Equal("Unknown time off policy.", TimeOffBook.Check(new RequestBody { Days = { new DayBody { Date = day, Hours = 8 } } }, null));
            Assert.Equal("Choose at least one day.", TimeOffBook.Check(new RequestBody(), benefit));
            Assert.Equal("Hours for each day must be more than 0 and at most 24.", TimeOffBook.Check(new RequestBody { Days = { new DayBody { Date = day, Hours = 0 } } }, benefit));
            // A 14:00 start and a 12:00 end on the request day are refused even though Hours is in
            // range.
            Assert.Equal("The end time must be after the start time.", TimeOffBook.Check(new RequestBody { Days = { new DayBody { Date = day, Hours = 2, StartTime = day.AddHours(14), EndTime = day.AddHours(12) } } }, benefit));
            Assert.Equal("Each day can be requested once.", TimeOffBook.Check(new RequestBody { Days = { new DayBody { Date = day, Hours = 4 }, new DayBody { Date = day, Hours = 4 } } }, benefit));
            Assert.Null(TimeOffBook.Check(new RequestBody { Days = { new DayBody { Date = day, Hours = 7, Minutes = 30 } } }, benefit));
        }

        [Fact]
        public void BalancesCountAccrualsToTodayLessApprovedAndPendingHours()
        {
            // The accrual 30 days ago counts, but the one with DaysAgo -5 lies five days ahead and
            // does not, so 40 hours have accrued by today.
            var benefit = new TimeOffBenefit { BenefitId = "b", Accruals = { new Accrual { DaysAgo = 30, Hours = 40 }, new Accrual { DaysAgo = -5, Hours = 8 } } };
            TimeOffRecord Request(string status, decimal hours, int minutes = 0) =>
                new TimeOffRecord { BenefitId = "b", Status = status, Days = { new DayBody { Date = DateTime.Today, Hours = hours, Minutes = minutes } } };
            var employee = new TimeOffEmployee
            {
                Benefits = { benefit },
                Requests = new List<TimeOffRecord> { Request("Approved", 8), Request("Pending", 4, 30), Request("Canceled", 16), Request("Denied", 2) },
            };

            // Worked through: UsedHours takes only the approved 8. Available is 40 accrued minus 8
            // approved minus 4.5 pending (4 hours 30 minutes), which is 27.5. The canceled 16 and
            // denied 2 count nowhere.
            var balance = TimeOffBook.Balance(employee, benefit);

            Assert.Equal(8m, balance.UsedHours);
            Assert.Equal(27.5m, balance.AvailableBalance);
            // NewHoursFormatted subtracts the request from what is available: 30 minus 7 hours 30
            // minutes gives 22.5 hrs.
            Assert.Equal("22.5 hrs", new TimeOffRequestDetails { AvailableHours = 30, TotalHours = 7, TotalMinutes = 30 }.NewHoursFormatted);
        }
    }
}
