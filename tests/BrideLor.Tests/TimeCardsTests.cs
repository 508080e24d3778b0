/*
 * Checks time cards at two levels. Full runs through Phone punch, approve and request missed
 * punches, then read the shared Store back. Direct calls to PunchRules and TimeCardSettings use
 * fixed punch times. Reads and changes of the store's lists go through its Sync lock, as PunchesOf
 * does. Tests that add hours or set the position environment variable undo it in a finally block,
 * so later tests in the collection start from the seeded state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ApiServer;
using Xunit;
using static BrideLor.Tests.Phone;

namespace BrideLor.Tests
{
    [Collection("app")]
    public class TimeCardsTests
    {
        /// <summary>
        /// Takes the Sync lock while reading and copies the result into a new list ordered by time,
        /// so callers can index it oldest first after the lock is released.
        /// </summary>
        static List<PunchRecord> PunchesOf(long employeeUid)
        {
            var store = Store.TimeCardsStore;
            lock (store.Sync)
            {
                return store.PunchesOf(1001, employeeUid).OrderBy(p => p.Time).ToList();
            }
        }

        [Fact]
        public void PunchInOnThePunchClockAndOutFromTheTileThenSeeThemOnThePunchClock()
        {
            // A first run on the punch clock captures a punch and disables the button, leaving a
            // Pending row; a second run punches from the home tile.
            var screen = Phone.Run(As("puncher", "tap Menu", "tap TimeCard", "tap btnCreatePunch"));

            Assert.Contains("[BUTTON Punch captured] (disabled)", screen);
            Assert.Contains("- Pending | - | Work", screen);
            // Formats the current New York time as the tile shows it, for example 09:05 AM
            // followed directly by Eastern.
            string Eastern() => TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, "America/New_York").ToString("hh:mm tt", CultureInfo.InvariantCulture) + "Eastern";
            // Taken before the run and again after it, so the check still passes if the minute
            // changes while the steps run.
            var before = Eastern();
            var screens = Phone.RunScreens(As("puncher", "tap imgBtnPunch", "tap Menu", "tap TimeCard"));
            // The tile's clock is the client's: the time in the zone it names.
            Assert.True(screens[4].Contains(before) || screens[4].Contains(Eastern()), screens[4]);
            screen = screens.Last();

            Assert.Contains("== PunchclockView", screen);
            // The punch clock lists newest first: the tile's OUT above the earlier IN, both dated
            // Today.
            var rows = screen.Split('\n').Where(l => l.StartsWith("- ")).ToList();
            Assert.StartsWith("- OUT | - | Work |", rows[0]);
            Assert.StartsWith("- IN | - | Work |", rows[1]);
            Assert.All(rows, r => Assert.EndsWith("| Today", r.TrimEnd()));
            var punches = PunchesOf(20701);
            // In the store, ordered by time, the same punches read In then Out, and with no
            // position set the first has no latitude.
            Assert.Equal(new[] { "In", "Out" }, punches.Select(p => p.Status));
            Assert.Null(punches[0].Latitude);
        }

        [Fact]
        public void DetailedPunchWithDepartmentAndLaborCodeThenTheSurveyAfterThePunchOut()
        {
            // The transfer steps pick a department, a job and a note; the stored punch is an In
            // flagged as a transfer.
            var screen = Phone.Run(As("detailpuncher", "tap imgBtnPunch", "tap Transfer", "tap slDepartmentListItem", "tap 200 - Front Counter",
                "tap Job", "tap Cashier", "type NoteEditor Covering the counter", "tap Submit"));

            Assert.Contains("== HomePage", screen);
            var transfer = PunchesOf(20702).Last();
            // Comparing one tuple checks status, department, note and transfer flag in a single
            // assertion and shows all four on a mismatch.
            Assert.Equal(("In", 302L, "Covering the counter", true), (transfer.Status, transfer.DepartmentId.Value, transfer.Note, transfer.IsTransfer));
            Assert.Equal(new[] { "6b1f6d1e-0001-4c1a-9a51-000000000012" }, transfer.LaborItemIds);

            // Punching again, btnSubmit brings up the meal and rest question three screens back,
            // Yes opens the survey, and the last btnSubmit returns home with an Out punch and one
            // saved answer of true.
            var screens = Phone.RunScreens(As("detailpuncher", "tap imgBtnPunch", "tap Submit", "tap btnSubmit", "tap Yes", "tap btnSubmit"));

            Assert.Contains("Did you take all your meal and rest breaks today?", screens[screens.Count - 3]);
            Assert.Contains("== PunchSurveyView", screens[screens.Count - 2]);
            Assert.Contains("== HomePage", screens.Last());
            Assert.Equal("Out", PunchesOf(20702).Last().Status);
            var survey = Store.TimeCardsStore.Surveys.Single(s => s.EmployeeId == 20702);
            Assert.True(survey.HasSurveyed);
            Assert.True(survey.Responses.Single().Answer);
        }

        [Fact]
        public void TimeCardSummaryShowsBothPeriodsWithTheirHoursAndExceptions()
        {
            var screen = Phone.Run(As("employee", "tap Time Card"));

            Assert.Contains("== TimeCardSummaryView", screen);
            // The seeded current period runs from five days ago to eight days ahead, fourteen days
            // in all; the previous one is the fourteen days before it, from 19 to 6 days ago.
            var today = DateTime.Now.Date;
            string Day(DateTime d) => d.ToString("MMM dd, yyyy", CultureInfo.GetCultureInfo("en-US"));
            var lines = screen.Split('\n').Select(l => l.TrimEnd()).ToList();
            var current = lines.IndexOf("Current Pay Period");
            var previous = lines.IndexOf("Previous Pay Period");
            Assert.Equal("Ends in 8 days", lines[current + 1]);
            Assert.Equal($"{Day(today.AddDays(-5))} - {Day(today.AddDays(8))}", lines[current + 2]);
            // Lines starting with [ are controls and are skipped, so the six text lines after the
            // dates read one missed punch, 8.00 regular hours and 8.00 total hours.
            Assert.Equal(new[] { "1", "Missed punches", "Regular", "8.00", "Total Hours", "8.00" }, lines.Skip(current + 4).Where(l => !l.StartsWith("[")).Take(6));
            Assert.Equal($"{Day(today.AddDays(-19))} - {Day(today.AddDays(-6))}", lines[previous + 1]);
            Assert.Equal(new[] { "Regular", "25.25", "Total Hours", "25.25" }, lines.Skip(previous + 2).Take(4));
        }

        [Fact]
        public void ApprovingThePreviousPeriodAndOpeningADay()
        {
            // Approval happens in its own session; a second session reopens the previous period to
            // show the approval read back from the store.
            Phone.Run(As("employee", "tap Time Card", "tap slViewPreviousTimeCard", "tap btnTimeCardApproval", "tap btnConfirmApproval"));
            var screen = Phone.Run(As("employee", "tap Time Card", "tap slViewPreviousTimeCard"));

            Assert.Contains("Approved by Emma Reyes", screen);
            var approval = Store.TimeCardsStore.TimeCardApprovals.Single(a => a.EmployeeUid == 20001);
            // The approval is stored against the start of the previous period, 19 days ago.
            Assert.Equal(DateTime.Now.Date.AddDays(-19), approval.PeriodStart);

            // Day13 is the thirteenth day of the previous period: 19 - 12 = 7 days ago.
            screen = Phone.Run(As("employee", "tap Time Card", "tap slViewPreviousTimeCard", "tap Day13"));

            Assert.Contains("== TimeCardDetailsView", screen);
            var lines = screen.Split('\n').Select(l => l.TrimEnd()).ToList();
            var punches = lines.IndexOf("IN");
            Assert.Equal(new[] { "IN", "08:00 AM", "OUT", "12:00 PM", "IN", "12:30 PM", "OUT", "05:00 PM" }, lines.Skip(punches).Take(8));
            // The pairs 08:00-12:00 and 12:30-17:00 give 4 + 4.5 = 8.50 regular hours; one line
            // after the eight punch lines is skipped before the department.
            Assert.Equal(new[] { "Home department", "Regular", "8.50" }, lines.Skip(punches + 9).Take(3));
        }

        // A day of the time card shows its shift and the hours a manager added, another the seeded other
        // pay (two days ago); the period adds up its shifts.
        [Fact]
        public void ADayShowsItsShiftTheAddedHoursAndTheOtherPay()
        {
            var store = Store.TimeCardsStore;
            // Days are counted from the current period's start; any five days in a row hold at
            // least three weekdays, so First always finds one.
            var start = store.TimeCards.PeriodOf(DateTime.Now.Date).Start;
            var day = Enumerable.Range(0, 5).Select(i => start.AddDays(i)).First(d => d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday);
            // Two hours under an earning code that the day detail shows as Holiday; they are added
            // under Sync and removed in finally, so other tests see only the seeded hours.
            var hours = new HourRecord { HourId = Guid.NewGuid().ToString(), Date = day, Total = 2, EarningCodeUid = "c1e00000-0000-4000-8000-000000000002" };
            lock (store.Sync)
                store.HoursOf(1001, 20001).Add(hours);
            List<string> screens;
            try
            {
                // Day labels count from 1, so a day equal to the start is Day1; the second tap
                // opens the day two days ago, which holds the seeded Tips pay.
                screens = Phone.RunScreens(As("employee", "tap Time Card", "tap slViewCurrentTimeCard", "tap Day" + ((day - start).Days + 1), "back",
                    "tap Day" + ((DateTime.Now.Date.AddDays(-2) - start).Days + 1)));
            }
            finally
            {
                lock (store.Sync)
                    store.HoursOf(1001, 20001).Remove(hours);
            }

            // Fourteen days hold ten weekdays of the seeded 9 to 5 shift.
            Assert.Contains("Total Scheduled Hours\n80.00", screens[screens.Count - 4].Replace("\r", ""));
            // Three screens back is the chosen weekday, with its 8-hour 9 to 5 schedule and the
            // two added hours.
            var detail = screens[screens.Count - 3].Replace("\r", "");
            Assert.Contains("SCHEDULE\n8.00\nTotal\n09:00 AM - 05:00 PM", detail);
            Assert.Contains("Holiday\n2.00", detail);
            Assert.Contains("ADDITIONAL PAY\nTips\n$42.50", screens.Last().Replace("\r", ""));
        }

        // An employee exempt from approving his time card is not offered the approval.
        [Fact]
        public void AnExemptEmployeeIsNotAskedToApproveHisTimeCard()
        {
            // The previous period has ended, yet no Approve Time Card button appears for this
            // account.
            var screen = Phone.Run(As("detailpuncher", "tap Time Card", "tap slViewPreviousTimeCard"));

            Assert.Contains("== PayPeriodTimeCardView", screen);
            Assert.DoesNotContain("Approve Time Card", screen);
        }

        [Fact]
        public void MissedPunchIsCheckedByTheAppThenSentToTheManager()
        {
            var yesterday = DateTime.Now.Date.AddDays(-1);
            // The first submit, with nothing filled in, raises an alert; after OK the date is set
            // to yesterday and the time to 16:30.
            var screen = Phone.Run(As("employee", "tap Time Card", "tap slGuide", "tap btnSubmitPunch", "tap OK",
                "type DatePicker " + yesterday.ToString("yyyy-MM-dd"), "type ctrlMissedPunchTimePicker 16:30",
                "type NoteEditor Forgot to punch out", "tap btnSubmitPunch"));

            Assert.Contains("[ALERT Missed Punch Sent: Your missed punch request was sent to your manager.]", screen);
            var request = Store.TimeCardsStore.MissedPunchRequests.Single(r => r.EmployeeUid == 20001 && r.Punch.Note == "Forgot to punch out");
            // 16:30 yesterday is yesterday plus 16.5 hours; the request waits as Pending and adds
            // no punch to the card.
            Assert.Equal(yesterday.AddHours(16.5), request.Punch.Time);
            Assert.Equal("Pending", request.Punch.Status);
            Assert.DoesNotContain(PunchesOf(20001), p => p.Time == request.Punch.Time);
        }

        [Fact]
        public void MissingValuesAndAFutureMissedPunchAreRefused()
        {
            // Six screens back is the first, empty submit; the last screen refuses a date one day
            // ahead, and no request with that note is stored.
            var screens = Phone.RunScreens(As("employee", "tap Time Card", "tap slGuide", "tap btnSubmitPunch", "tap OK",
                "type DatePicker " + DateTime.Now.Date.AddDays(1).ToString("yyyy-MM-dd"), "type ctrlMissedPunchTimePicker 09:00",
                "type NoteEditor Early start", "tap btnSubmitPunch"));

            Assert.Contains("[ALERT Error: Please choose a day and a time and add a note.]", screens[screens.Count - 6]);
            Assert.Contains("[ALERT Time Punch: A missed punch can't be in the future.]", screens.Last());
            Assert.DoesNotContain(Store.TimeCardsStore.MissedPunchRequests, r => r.Punch.Note == "Early start");
        }

        [Fact]
        public void ThePunchCarriesTheDevicePosition()
        {
            // The value is latitude, longitude and accuracy separated by commas; it is
            // process-wide, so it is cleared in finally before any other test runs.
            Environment.SetEnvironmentVariable("BRIDELOR_POSITION", "40.7128,-74.0060,12");
            try
            {
                Phone.Run(As("locator", "tap imgBtnPunch"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("BRIDELOR_POSITION", null);
            }

            var punch = PunchesOf(20703).Single();
            // Rounding to four places absorbs floating-point noise, and -74.0060 and -74.006 are
            // the same number.
            Assert.Equal((40.7128, -74.006, 12.0), (Math.Round(punch.Latitude.Value, 4), Math.Round(punch.Longitude.Value, 4), punch.Accuracy.Value));
        }

        static PunchRecord At(string time, string status = "In", bool transfer = false)
        {
            // Parses the time on one fixed day with the invariant culture, so the result does not
            // depend on the machine's date settings.
            return new PunchRecord { Time = DateTime.Parse("2026-03-02 " + time, CultureInfo.InvariantCulture), Status = status, IsTransfer = transfer };
        }

        [Fact]
        public void AnAutomaticPunchGoesOutOnlyAfterARecentInPunch()
        {
            var morning = new[] { At("08:00") };

            // The last argument is an hour window. An In at 08:00 is nine hours before 17:00,
            // inside 16, so Auto gives Out. A later Out, a window of 8 or a transfer punch each
            // give In, and an explicit Out stays Out with no punches.
            Assert.Equal("Out", PunchRules.ResolveStatus("Auto", At("17:00", null), morning, 16));
            Assert.Equal("In", PunchRules.ResolveStatus("Auto", At("17:00", null), new[] { At("08:00"), At("12:00", "Out") }, 16));
            Assert.Equal("In", PunchRules.ResolveStatus("Auto", At("17:00", null), morning, 8));
            Assert.Equal("In", PunchRules.ResolveStatus("Auto", At("10:00", null, true), morning, 16));
            Assert.Equal("Out", PunchRules.ResolveStatus("Out", At("06:00", null), new PunchRecord[0], 16));
        }

        [Fact]
        public void PunchesPairIntoHoursToTheHundredth()
        {
            // The punches are passed out of order and still pair by time: 08:00-12:00 is 4.00, and
            // 12:30-17:10 is 4 h 40 min, or 4.67, so the day adds up to 8.67.
            var card = PunchRules.Card(new[] { At("12:30"), At("08:00"), At("12:00", "Out"), At("17:10", "Out") }, DateTime.Parse("2026-03-02 18:00"), 16);

            Assert.Equal(new[] { 4.00m, 4.67m }, card.Pairs.Select(p => p.Hours));
            Assert.Equal(8.67m, card.HoursBetween(DateTime.Parse("2026-03-02"), DateTime.Parse("2026-03-02")));
            Assert.Empty(card.Exceptions);
            // Twenty minutes is 0.333... hours, rounded to 0.33.
            Assert.Equal(0.33m, PunchRules.Hours(At("08:00").Time, At("08:20").Time));
        }

        [Fact]
        public void TransfersSplitTheShiftAndUnpairedPunchesAreExceptions()
        {
            // The 06:00 Out has no In and forms a zero-hour pair. The 11:00 transfer closes the
            // 08:00 In after 3 hours and opens a pair closed at 15:00 after 4. The 16:00 In stays
            // open.
            var punches = new[] { At("06:00", "Out"), At("08:00"), At("11:00", "In", true), At("15:00", "Out"), At("16:00") };

            var earlyEvening = PunchRules.Card(punches, DateTime.Parse("2026-03-02 20:00"), 16);
            // At 20:00 the open In is 4 hours old, inside the 16-hour window, so only the missing
            // In counts; by 09:00 the next day it is 17 hours old and also counts as a missing
            // Out.
            var nextDay = PunchRules.Card(punches, DateTime.Parse("2026-03-03 09:00"), 16);

            Assert.Equal(new[] { 0m, 3m, 4m, 0m }, earlyEvening.Pairs.Select(p => p.Hours));
            Assert.Equal(new[] { PunchRules.MissingIn }, earlyEvening.Exceptions.Select(e => e.Exception));
            Assert.Equal(new[] { PunchRules.MissingIn, PunchRules.MissingOut }, nextDay.Exceptions.Select(e => e.Exception));
        }

        [Fact]
        public void PayPeriodsRepeatFromTheAnchorAndOnlyEndedOnesNeedApproval()
        {
            // Periods of 14 days repeat both ways from the anchor. A day before the anchor falls
            // in the period that starts 14 days earlier and ends the day before it. A day 27 days
            // after it falls in the period starting 14 days after it. A week starts on the
            // anchor's weekday.
            var settings = new TimeCardSettings { PayPeriodDays = 14, PeriodAnchor = new DateTime(2026, 3, 2) };

            var before = settings.PeriodOf(new DateTime(2026, 3, 1));
            Assert.Equal((new DateTime(2026, 2, 16), new DateTime(2026, 3, 1)), (before.Start, before.End));
            Assert.Equal(new DateTime(2026, 3, 16), settings.PeriodOf(new DateTime(2026, 3, 29)).Start);
            Assert.Equal(new DateTime(2026, 3, 2), settings.WeekOf(new DateTime(2026, 3, 8)).Start);

            var today = new DateTime(2026, 3, 5);
            // An ended period needs approval only when the last argument is false; the period
            // holding today has not ended and needs none.
            Assert.True(PunchRules.NeedsApproval(before, today, false));
            Assert.False(PunchRules.NeedsApproval(before, today, true));
            Assert.False(PunchRules.NeedsApproval(settings.PeriodOf(today), today, false));
        }

        [Fact]
        public void MissedPunchesInTheFutureInAnApprovedPeriodOrOnAPunchAreRefused()
        {
            var now = DateTime.Parse("2026-03-02 18:00");
            var punches = new[] { At("08:00") };

            // A refusal comes back as non-null for a time after now, for the case the test name
            // calls an approved period, and for a time equal to an existing punch; 17:00, before
            // now, passes with null.
            Assert.NotNull(PunchRules.RefuseMissedPunch(At("18:30"), now, punches, false));
            Assert.NotNull(PunchRules.RefuseMissedPunch(At("17:00"), now, punches, true));
            Assert.NotNull(PunchRules.RefuseMissedPunch(At("08:00"), now, punches, false));
            Assert.Null(PunchRules.RefuseMissedPunch(At("17:00"), now, punches, false));
        }
    }
}
