/*
 * Signs in through As(user), runs a scripted list of taps and typing with Phone.Run or
 * Phone.RunScreens, and checks the rendered text of each screen. The same tests then read the
 * manager store to confirm what changed. Screens are indexed from the end of the list because the
 * sign-in commands that As prepends are not counted in the test's own list, and each command
 * yields one screen. Tests that seed punches restore them in a finally block so the shared store
 * keeps its data for later tests. The last tests call the ManagerRules functions directly; each
 * returns null to allow an action, otherwise the refusal message.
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
    /// <summary>
    /// The manager's dashboard: time-off and time-card approvals, an employee's record, a day's
    /// punches and hours, missed punches and exceptions; then the rules the decisions rest on.
    /// </summary>
    [Collection("app")]
    public class ManagerTests
    {
        /// <summary>
        /// Pins month and day names and the AM/PM form, so the expected strings match whatever
        /// culture the machine runs under.
        /// </summary>
        static readonly CultureInfo EnUs = CultureInfo.GetCultureInfo("en-US");
        /// <summary>
        /// Midnight of the local date the given number of days back; for example, DaysAgo(9) on a
        /// Wednesday is the Monday of the week before, and DaysAgo(0) is today.
        /// </summary>
        static DateTime DaysAgo(int days) => DateTime.Now.Date.AddDays(-days);

        /// <summary>
        /// Every read or write of this store below is made while holding Server.Sync, so each check
        /// sees a consistent state while the app is also using the store.
        /// </summary>
        static Store Server => Store.ManagerStore;

        [Fact]
        public void TimeOffRequestsAreApprovedOrDeniedAndTheEmployeeSeesTheDecision()
        {
            // The six commands after sign-in are: open the queue, open and approve the first
            // request, open the second request, type a note, and deny. Count - 6 is therefore the
            // queue and Count - 5 is the first request's details.
            var screens = Phone.RunScreens(As("manager", "tap Manage Time Off", "tap Omar Young", "tap Approve", "tap Wendy Walker",
                         "type Add a note (optional) for Wendy Overlaps inventory", "tap Deny"));

            var queue = screens[screens.Count - 6];
            // The double space after "hours," is part of the row text as it is rendered, so it
            // must stay in the expected string.
            Assert.Contains("- Omar Young | 3 days ago | 8 hours,  | VAC |", queue);
            Assert.Contains("== ManageTimeOffDetailsView", screens[screens.Count - 5]);
            Assert.Contains("Moving day", screens[screens.Count - 5]);
            // The list is read again: the decided requests left the pending ones.
            Assert.Contains("- Wendy Walker | 3 days ago | 16 hours,  | PTO |", screens.Last());
            Assert.DoesNotContain("- Omar Young", screens.Last());
            // The 8-hour PTO row dated two weeks ahead is gone, while the same employee's 16-hour
            // row stays pending; this shows the denial hit only the chosen request.
            Assert.DoesNotContain("8 hours,  | PTO | " + DateTime.Today.AddDays(14).ToString("MMM dd", EnUs), screens.Last());
            // The headers count the decided requests too.
            Assert.Contains("# [TAP Denied (1)] | Denied (1)", screens.Last());
            lock (Server.Sync)
            {
                // Employee 20022 has exactly one request; Single would throw if the approval had
                // created a second one.
                Assert.Equal("Approved", Server.TimeOff.Find(1001, 20022).Requests.Single().Status);
                var denied = Server.TimeOff.Find(1001, 20021).Requests.Single(r => r.Status == "Denied");
                // The typed note is stored as the request's last comment, with "Reviewer" as its
                // source.
                Assert.Equal(("Overlaps inventory", "Reviewer"), (denied.Comments.Last().Comment, denied.Comments.Last().Source));
            }

            // A second session, as the teammate, shows the approved 8-hour VAC request from that
            // employee's side.
            var employee = Phone.Run(As("teammate", "tap Time Off"));
            Assert.Contains("VAC  |  8 Total Hours", employee);
            Assert.Contains("Approved", employee);
        }

        [Fact]
        public void AnEmployeesPreviousTimeCardIsReviewedAndApprovedAndTheEmployeeSeesIt()
        {
            // The seven commands map to the screens Count - 7 through Last: the list, the
            // employee, the previous card, back, the confirmation alert, the approved card, and
            // the list again.
            var screens = Phone.RunScreens(As("manager", "tap Time Card Approvals", "tap Omar Young", "tap Previous Time Card", "back", "tap Approve Time Card", "tap Approve", "back"));

            Assert.Contains("- Omar Young | Needs approval", screens[screens.Count - 7]);
            var period = screens[screens.Count - 5];
            Assert.Contains("== EmployeePayPeriodTimeCardView", period);
            // The previous period runs from 19 to 6 days ago, 14 days inclusive.
            Assert.Contains(DaysAgo(19).ToString("MMM dd, yyyy", EnUs) + " - " + DaysAgo(6).ToString("MMM dd, yyyy", EnUs), period);
            // Carriage returns are removed so the label and its value compare across a single "\n"
            // on any line-ending style.
            Assert.Contains("Total Hours\n16.00", period.Replace("\r", ""));
            Assert.Contains("[ALERT Approve Time Card: I confirm that this time card is complete and correct.]", screens[screens.Count - 3]);
            Assert.Contains("Approved today at", screens[screens.Count - 2]);
            Assert.DoesNotContain("[BUTTON Approve Time Card]", screens[screens.Count - 2]);
            // A newline right after the name means the row no longer carries a status such as
            // "Needs approval".
            Assert.Contains("- Omar Young\n", screens.Last().Replace("\r", ""));

            // The employee's own previous time card names the manager who approved it.
            Assert.Contains("Approved by Marcus Bell", Phone.Run(As("teammate", "tap Time Card", "tap slViewPreviousTimeCard")));
        }

        [Fact]
        public void AnEmployeesRecordIsCalledAndTimeOffIsRequestedOnTheirBehalf()
        {
            var day = DateTime.Today.AddDays(7);
            // The nine commands give the summary at Count - 7, the dialer at Count - 6, the time
            // card at Count - 5, the balance at Count - 3 and the submitted request last; Count -
            // 4 is the time-off page before Record Absence.
            var screens = Phone.RunScreens(As("manager", "tap My Team", "scroll", "tap Wendy Walker", "tap (512) 555-0121", "tap Time Card", "tap Time Off",
                         "tap Record Absence", "type fromDatePicker " + day.ToString("MM/dd/yyyy", EnUs), "tap Submit"));

            var summary = screens[screens.Count - 7];
            Assert.Contains("== ManageEmployeeView", summary);
            Assert.Contains("Employed since Apr 18, 2022", summary);
            // Tapping the phone number starts the platform dial intent with the digits only.
            Assert.Contains("[STARTED android.intent.action.DIAL tel:5125550121]", screens[screens.Count - 6]);
            Assert.Contains("Previous Time Card", screens[screens.Count - 5]);
            Assert.Contains("Available", screens[screens.Count - 3]);
            Assert.Contains("Submitted today", screens.Last());
            Assert.Contains(day.ToString("MMM dd", EnUs), screens.Last());
            lock (Server.Sync)
            {
                // The request is found by its start date, a week ahead; a single day is recorded
                // as 8 hours and stays Pending until someone decides on it.
                var made = Server.TimeOff.Find(1001, 20021).Requests.Single(r => r.FromDate == day);
                Assert.Equal(("Pending", 8m), (made.Status, made.TotalHours));
            }
        }

        // The summary shows the mailing address of the employee's profile.
        [Fact]
        public void TheSummaryShowsTheMailingAddressOfTheEmployeesProfile()
        {
            var screen = Phone.Run(As("manager", "tap My Team", "scroll", "tap Emma Reyes"));

            // The pattern accepts trailing spaces on the street line and either line ending.
            Assert.Matches("Mailing Address\r?\n12 Peachtree St *\r?\nAtlanta, GA 303010000", screen);
        }

        // Managing employees reaches everyone of the client the All People list offers; outside
        // the team only the profile, not the time off or time card.
        [Fact]
        public void AManagerOfEveryoneOpensTheProfileOfSomeoneOutsideTheTeam()
        {
            // With four commands after sign-in, Count - 3 is the profile, Count - 2 the refused
            // time card and Last the refused time off.
            var screens = Phone.RunScreens(As("manager", "tap View All People", "tap Olivia Hart", "tap Time Card", "tap Time Off"));

            var summary = screens[screens.Count - 3];
            Assert.Contains("== ManageEmployeeView", summary);
            Assert.DoesNotContain("This profile could not be loaded.", summary);
            Assert.Contains("General Manager", summary);
            Assert.Contains("You can't view the time card of Olivia Hart.", screens[screens.Count - 2]);
            Assert.Contains("You can't view the time off of Olivia Hart.", screens.Last());
        }

        [Fact]
        public void ADaysPunchesAndHoursAreAddedEditedAndDeleted()
        {
            var day = DaysAgo(9);
            // There are 21 commands: opening the day is Count - 16, the add form is Count - 15,
            // and the first submit is Count - 13. Tapping OUT is Count - 12 and its resubmit Count
            // - 10; the hours submit is Count - 4, the delete Count - 2 and tapping Holiday is
            // Last. "type 0.00 2" enters 2 into the field whose placeholder reads 0.00.
            var screens = Phone.RunScreens(As("manager", "tap My Team", "scroll", "tap Zoe Zimmer", "tap Time Card", "tap Previous Time Card", "tap " + day.ToString("MMM dd, yyyy", EnUs),
                         "tap Add Punch or Hours", "type punchTimePicker 3:00 PM", "tap Submit",
                         "tap OUT", "type punchTimePicker 2:30 PM", "tap Submit",
                         "tap Add Punch or Hours", "type punchOptionsPicker hours", "tap Earning Code", "tap HOL", "type 0.00 2", "tap Submit",
                         "tap IN", "tap Delete", "tap Holiday"));

            Assert.Contains("Missing out punch", screens[screens.Count - 16]);
            Assert.Contains("== ManagerPunchView: Add Punch or Hours", screens[screens.Count - 15]);
            Assert.Contains("OUT\n3:00 PM", screens[screens.Count - 13].Replace("\r", ""));
            Assert.Contains("== ManagerPunchView: Edit Punch", screens[screens.Count - 12]);
            Assert.Contains("OUT\n2:30 PM", screens[screens.Count - 10].Replace("\r", ""));
            // Actual hours run from the day's in punch to the 2:30 PM out punch; 7.50 therefore
            // puts the in punch at 7:00 AM.
            Assert.Contains("Actual\n7.50", screens[screens.Count - 10].Replace("\r", ""));
            Assert.Contains("Holiday\n2.00", screens[screens.Count - 4].Replace("\r", ""));
            Assert.Contains("Missing in punch", screens[screens.Count - 2]);
            Assert.Contains("== ManagerPunchView: Edit Hours", screens.Last());
            lock (Server.Sync)
            {
                var punches = Server.PunchesOf(1001, 20023).Where(p => p.Time.Date == day).ToList();
                // After the IN punch is deleted, only the edited out punch remains:
                // day.AddHours(14.5) is 2:30 PM.
                Assert.Equal(new[] { (day.AddHours(14.5), "Out") }, punches.Select(p => (p.Time, p.Status)));
                var hours = Server.HoursOf(1001, 20023).Single();
                // The hours entry stores an earning code uid; the seed's code list turns it back
                // into its description so it can be compared with "Holiday".
                Assert.Equal((day, 2m, "Holiday"), (hours.Date, hours.Total, Server.ManagerSeed.EarningCodes.Single(c => c.ClientEarningCodeUid == hours.EarningCodeUid).ClientEarningDescription));
            }
        }

        // Once a day's only punch is deleted, the day shows no punch.
        [Fact]
        public void DeletingADaysOnlyPunchEmptiesTheDay()
        {
            var day = DaysAgo(9);
            List<PunchRecord> before;
            lock (Server.Sync)
            {
                // ToList copies the list, so the Clear in the finally block does not also empty
                // this snapshot.
                before = Server.PunchesOf(1001, 20023).ToList();
                Server.PunchesOf(1001, 20023).RemoveAll(p => p.Time.Date == day);
                // The day is left with a single in punch at 7:00 AM, so deleting it leaves the day
                // with no punch at all.
                Server.PunchesOf(1001, 20023).Add(new PunchRecord { PunchId = Guid.NewGuid(), Time = day.AddHours(7), Status = "In", Activity = "Work", Source = "Seed" });
            }
            string screen;
            try
            {
                screen = Phone.Run(As("manager", "tap My Team", "scroll", "tap Zoe Zimmer", "tap Time Card", "tap Previous Time Card", "tap " + day.ToString("MMM dd, yyyy", EnUs),
                    "tap IN", "tap Delete"));
            }
            finally
            {
                lock (Server.Sync)
                {
                    // Clear then AddRange restores the exact records from before, even if the run
                    // failed partway.
                    Server.PunchesOf(1001, 20023).Clear();
                    Server.PunchesOf(1001, 20023).AddRange(before);
                }
            }

            Assert.Contains("== EmployeeTimeCardDailyDetailsView", screen);
            Assert.DoesNotContain("[TAP IN]", screen);
        }

        [Fact]
        public void MissedPunchesAreApprovedOrDeniedAndAnExceptionIsAcknowledgedWithAReason()
        {
            // The missed punch to approve is at 9:00 AM and the one to deny at 1:00 PM on the same
            // day.
            var approved = DaysAgo(9).AddHours(9);
            var denied = DaysAgo(9).AddHours(13);
            var exception = DaysAgo(7).ToString("ddd, MMM dd", EnUs);
            // Counting from the end, the approved request's screen is Count - 10 and tapping the
            // denied one is Count - 8. The first Acknowledge, made without a reason code, is Count
            // - 5. The final Acknowledge, with a reason and a note, is Last.
            var screens = Phone.RunScreens(As("manager", "tap Time Card Approvals", "tap Wendy Walker",
                         "tap " + approved.ToString("ddd, MMM dd h:mm tt", EnUs), "tap Approve",
                         "tap " + denied.ToString("ddd, MMM dd h:mm tt", EnUs), "tap Deny",
                         "tap " + exception, "tap Acknowledge", "tap OK", "type ReasonCodePicker Forgot to punch", "type Add a note (optional) Left early", "tap Acknowledge"));

            Assert.Contains("== ManagerHandleMissedPunchRequestView", screens[screens.Count - 10]);
            Assert.Contains("No punches", screens[screens.Count - 10]);
            Assert.Contains("Notes from Wendy\nForgot to punch in", screens[screens.Count - 10].Replace("\r", ""));
            // The denied request's screen already shows the 9:00 AM in punch created by the
            // approval just before.
            Assert.Contains("IN\n09:00 AM", screens[screens.Count - 8].Replace("\r", ""));
            Assert.Contains("[ALERT Error: Choose a reason code.]", screens[screens.Count - 5]);
            var card = screens.Last();
            Assert.DoesNotContain("Missed punch request", card);
            // The exception's day header is no longer followed by a line, so its row has left the
            // card.
            Assert.DoesNotContain(exception + "\n", card.Replace("\r", ""));
            // The approved punch was an in punch, so the day still lacks its out punch.
            Assert.Contains(DaysAgo(9).ToString("ddd, MMM dd", EnUs) + "\nMissing out punch", card.Replace("\r", ""));
            lock (Server.Sync)
            {
                Assert.Contains(Server.PunchesOf(1001, 20021), p => p.Time == approved && p.Status == "In");
                Assert.DoesNotContain(Server.PunchesOf(1001, 20021), p => p.Time == denied);
                Assert.DoesNotContain(Server.MissedPunchRequests, r => r.EmployeeUid == 20021);
                // The acknowledgement keeps the typed note and the reason category id chosen in
                // the picker.
                Assert.Contains(Server.Acknowledged.Values, a => a.Note == "Left early" && a.ReasonCategoryId == Guid.Parse("9a4e2c10-7d3b-4f4e-8c1a-00000000b001"));
            }
        }

        // Punching in after the shift starts is a non-critical exception the manager sees.
        [Fact]
        public void ALateInPunchIsANonCriticalException()
        {
            // Takes the nearest weekday 1 to 5 days back, skipping the day 2 days ago. For
            // example, on a Monday, 1 and 2 days back are Sunday and Saturday, so Friday is
            // chosen. Five consecutive days always hold at least three weekdays, so First cannot
            // run out.
            var day = Enumerable.Range(1, 5).Select(DaysAgo).First(d => d != DaysAgo(2) && d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday);
            // The day gets an in punch at 9:30 AM and an out punch at 5:00 PM.
            var punches = new[] { (9.5, "In"), (17.0, "Out") }.Select(p => new PunchRecord { PunchId = Guid.NewGuid(), Time = day.AddHours(p.Item1), Status = p.Item2, Activity = "Work" }).ToList();
            lock (Server.Sync)
                Server.PunchesOf(1001, 20021).AddRange(punches);
            string screen;
            try
            {
                screen = Phone.Run(As("manager", "tap Time Card Approvals"));
            }
            finally
            {
                lock (Server.Sync)
                    Server.PunchesOf(1001, 20021).RemoveAll(punches.Contains);
            }

            // Only the exception column is checked; the columns before it may hold anything.
            Assert.Matches("- Wendy Walker \\|.*\\| 1 non-critical exception \\|", screen);
        }

        [Fact]
        public void ATimeCardWithOpenExceptionsIsNotApproved()
        {
            var screen = Phone.Run(As("manager", "tap Time Card Approvals", "tap Wendy Walker", "tap Approve Time Card", "tap Approve"));

            // The approval is refused, and no approval record for employee 20021 is stored.
            Assert.Contains("[ALERT Time Card Approval: Your time card couldn't be approved. Please try again.]", screen);
            lock (Server.Sync)
                Assert.DoesNotContain(Server.ManagerApprovals, a => a.EmployeeUid == 20021);
        }

        [Theory]
        [InlineData("Pending", "Approved", true)]
        [InlineData("Pending", "Denied", true)]
        [InlineData("Pending", "Canceled", true)]
        [InlineData("Approved", "Canceled", true)]
        [InlineData("Approved", "Denied", false)]
        [InlineData("Denied", "Approved", false)]
        [InlineData("Canceled", "Approved", false)]
        [InlineData("Pending", "Pending", false)]
        public void ATimeOffDecisionIsTakenOnAPendingRequestAndAnApprovedOneCanOnlyBeCanceled(string current, string wanted, bool allowed)
        {
            // A null result means the change is allowed: Pending may move to any other status,
            // Approved only to Canceled, and Denied and Canceled to nothing. Moving a request to
            // the status it already has is refused.
            Assert.Equal(allowed, ManagerRules.RefuseTimeOffDecision(current, wanted) == null);
        }

        [Fact]
        public void APayPeriodIsApprovedOnceAfterItEndsWithNothingLeftOpen()
        {
            var today = DateTime.Today;
            // This period ended yesterday, so approving it today passes the "ended" check. The
            // running period ends 10 days from now.
            var ended = new Period { Start = today.AddDays(-14), End = today.AddDays(-1) };
            var running = new Period { Start = today.AddDays(-3), End = today.AddDays(10) };

            // The arguments are the period, the start being approved, today, the number of open
            // exceptions, the number of open missed punch requests, and whether the card is
            // already approved.
            Assert.Null(ManagerRules.RefuseApproval(ended, ended.Start, today, 0, 0, false));
            Assert.Equal("The pay period has not ended yet.", ManagerRules.RefuseApproval(running, running.Start, today, 0, 0, false));
            Assert.Equal("Acknowledge the time card exceptions first.", ManagerRules.RefuseApproval(ended, ended.Start, today, 1, 0, false));
            Assert.Equal("Approve or deny the missed punch requests first.", ManagerRules.RefuseApproval(ended, ended.Start, today, 0, 2, false));
            Assert.Equal("This time card is already approved.", ManagerRules.RefuseApproval(ended, ended.Start, today, 0, 0, true));
            // A start date one day off from the period's start is refused as not valid.
            Assert.Equal("The time card to approve is not valid.", ManagerRules.RefuseApproval(ended, ended.Start.AddDays(1), today, 0, 0, false));
        }

        [Fact]
        public void PunchesAndHoursAreRefusedInTheFutureInAnApprovedPeriodOrTwiceAtOneMinute()
        {
            var now = DateTime.Now;
            // The existing punch is at 9:00 AM yesterday, and the allowed one at 2:00 PM
            // yesterday.
            var existing = new PunchRecord { Time = now.Date.AddHours(-15) };
            var punches = new[] { existing };

            Assert.Null(ManagerRules.RefusePunchTime(now.Date.AddHours(-10), now, punches, null, false));
            Assert.Equal("A punch can't be in the future.", ManagerRules.RefusePunchTime(now.AddMinutes(5), now, punches, null, false));
            Assert.Equal(ManagerRules.Locked, ManagerRules.RefusePunchTime(now.Date.AddHours(-10), now, punches, null, true));
            // 30 seconds after the existing punch falls within the same minute, so it clashes.
            Assert.Equal("There is already a punch at this time.", ManagerRules.RefusePunchTime(existing.Time.AddSeconds(30), now, punches, null, false));
            // Moving a punch by less than a minute doesn't clash with itself.
            Assert.Null(ManagerRules.RefusePunchTime(existing.Time.AddSeconds(30), now, punches, existing, false));

            // The arguments are the hours, whether the earning code is known, and whether the
            // period is locked; the hours must fall in the range from above 0 up to 24.
            Assert.Null(ManagerRules.RefuseHours(8, true, false));
            Assert.Equal("Unknown earning code.", ManagerRules.RefuseHours(8, false, false));
            Assert.Equal("Hours must be more than 0 and at most 24.", ManagerRules.RefuseHours(0, true, false));
            Assert.Equal("Hours must be more than 0 and at most 24.", ManagerRules.RefuseHours(24.5m, true, false));
            Assert.Equal(ManagerRules.Locked, ManagerRules.RefuseHours(8, true, true));
        }

        [Fact]
        public void AnExceptionIsAcknowledgedOnceWithAKnownReason()
        {
            var codes = new[] { "9a4e2c10-7d3b-4f4e-8c1a-00000000b001" };

            // The code is matched without regard to case.
            Assert.Null(ManagerRules.RefuseAcknowledgement(codes, "9A4E2C10-7D3B-4F4E-8C1A-00000000B001", false));
            Assert.Equal("Choose a reason code.", ManagerRules.RefuseAcknowledgement(codes, null, false));
            // A well-formed id that is not in the list is refused the same way as a missing one.
            Assert.Equal("Choose a reason code.", ManagerRules.RefuseAcknowledgement(codes, Guid.NewGuid().ToString(), false));
            Assert.Equal("This exception is already acknowledged.", ManagerRules.RefuseAcknowledgement(codes, codes[0], true));
        }

        [Fact]
        public void AManagerManagesHisReportsAndTheirsButNotHisOwnManager()
        {
            // Builds a session for a seeded user in client 1001.
            Session SessionOf(string user) => new Session { Grant = new Grant { User = Server.FindUser(user) }, ClientId = 1001 };

            lock (Server.Sync)
            {
                Assert.True(Server.Manages(SessionOf("manager"), 20021));
                Assert.False(Server.Manages(SessionOf("manager"), 20011));
                // Employee 20011 is this manager's own manager, and 20002 is outside his reporting
                // line.
                Assert.False(Server.Manages(SessionOf("manager"), 20002));
                // Olivia Hart (20011) manages Marcus Bell, and through him his reports.
                var olivia = new Session { Grant = new Grant { User = new SeedUser { Clients = { new SeedMembership { ClientId = 1001, EmployeeUid = 20011 } } } }, ClientId = 1001 };
                Assert.True(Server.Manages(olivia, 20021));
                Assert.False(Server.Manages(SessionOf("employee"), 20021));
            }
        }
    }
}
