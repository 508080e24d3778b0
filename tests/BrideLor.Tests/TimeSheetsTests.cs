/*
 * Runs the time sheet features end to end through a scripted `Phone` session and reads back the
 * text screens it renders. Each screen begins with the command that produced it. `After`, `Lines`
 * and the `Until` poll turn those screens into lines that can be matched exactly. Results are
 * cross-checked against the shared `Store.TimeSheetsStore`, always read or changed under
 * `Store.Sync`, and tests that add punches restore the store in a `finally` block. The last two
 * tests call `TimeSheetRules` directly to pin down its limits and refusal messages.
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
    public class TimeSheetsTests
    {
        const string Kitchen = "7c1e5a00-0000-4000-8000-000000000001";
        const string CounterByManager = "7c1e5a00-0000-4000-8000-000000000002";
        const string Counter = "7c1e5a00-0000-4000-8000-000000000004";
        const string Cashier = "6b1f6d1e-0001-4c1a-9a51-000000000012";
        const string FoodPrep = "6b1f6d1e-0001-4c1a-9a51-000000000011";

        /// <summary>The screen after the given command (its nth time, from 0).</summary>
        static string After(List<string> screens, string command, int time = 0)
        {
            // Each screen starts with "> ", the command and a newline, so this picks the screens
            // that command produced; time 1 is its second run, and `ElementAt` throws when the
            // command ran fewer times.
            return screens.Where(s => s.StartsWith("> " + command + Environment.NewLine)).ElementAt(time);
        }

        /// <summary>
        /// Reads again every 100 ms until `done` holds or 60 seconds pass, then returns the last
        /// value either way, so a timeout shows up as a failed assert in the caller rather than as
        /// an exception here.
        /// </summary>
        static T Until<T>(Func<T> read, Func<T, bool> done)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            var value = read();
            while (!done(value) && watch.Elapsed < TimeSpan.FromSeconds(60))
            {
                System.Threading.Thread.Sleep(100);
                value = read();
            }
            return value;
        }

        static List<string> Lines(string screen)
        {
            // Trimming each piece after splitting on '\n' drops a trailing '\r' and padding, so
            // whole lines can be compared with `Contains` and `Equal`.
            return screen.Split('\n').Select(l => l.TrimEnd()).ToList();
        }

        static string Day(DateTime date)
        {
            // The culture is fixed so the abbreviated month names match the screens whatever the
            // machine's culture is.
            return date.ToString("MMM dd, yyyy", CultureInfo.GetCultureInfo("en-US"));
        }

        static Store Store => Store.TimeSheetsStore;

        static List<TimeSheetHour> HoursOf(long employeeUid)
        {
            // Reads client 1001 over the whole date range and builds new `TimeSheetHour` objects
            // inside the lock, so later store changes don't alter what a test already holds.
            lock (Store.Sync)
                return Store.AllocationHoursOf(1001, employeeUid, DateTime.MinValue, DateTime.MaxValue).Select(h => new TimeSheetHour { HourId = h.HourId, GroupId = h.GroupId, Date = h.Date, Hours = h.Hours, Source = h.Source }).ToList();
        }

        static List<TimeSheetAllocation> AllocationsOf(long employeeUid)
        {
            lock (Store.Sync)
                return Store.AllocationsOf(1001, employeeUid, DateTime.MinValue, DateTime.MaxValue);
        }

        [Fact]
        public void TheSummaryShowsEachPeriodsAllocationsAndTotals()
        {
            // The current period is the one holding today, and the previous one is the period
            // holding the day before the current start.
            var lines = Lines(Phone.Run(As("timesheeter", "tap Timesheet")));

            Assert.Contains("== TimeSheetSummaryView:  ==", lines);
            var current = Store.TimeCards.PeriodOf(DateTime.Now.Date);
            var previous = Store.TimeCards.PeriodOf(current.Start.AddDays(-1));
            var at = lines.IndexOf("Current Pay Period");
            // The current heading is followed by one line before the range, hence Skip(at + 2);
            // 10.00 and 3.00 add up to the 13.00 total and regular earnings.
            Assert.Equal(new[] { $"{Day(current.Start)} - {Day(current.End)}", "Allocations (2)", "Kitchen", "PREP - Food Prep", "10.00", "Front Counter", "3.00", "Total logged hours", "13.00", "Earnings", "Regular", "13.00" },
                lines.Skip(at + 2).Take(12));
            at = lines.IndexOf("Previous Pay Period");
            Assert.Equal(new[] { $"{Day(previous.Start)} - {Day(previous.End)}", "Allocations (1)", "Front Counter", "CASH - Cashier", "15.50", "Total logged hours", "15.50" },
                lines.Skip(at + 1).Take(7));
        }

        [Fact]
        public void ApprovingThePreviousPeriodLocksItsDays()
        {
            // The last command opens this day's detail inside the reopened previous sheet.
            var day = DateTime.Now.Date.AddDays(-8);
            var screens = Phone.RunScreens(As("timesheeter", "tap Menu", "tap TimeSheetMenu", "tap slViewPreviousTimeSheet", "tap btnTimeSheetApproval", "tap btnConfirmApproval",
                "back", "tap Timesheet", "tap slViewPreviousTimeSheet", "tap " + Day(day)));

            Assert.Contains("[BUTTON Approve]", After(screens, "tap btnTimeSheetApproval"));
            var previous = Store.TimeCards.PeriodOf(Store.TimeCards.PeriodOf(DateTime.Now.Date).Start.AddDays(-1));
            Assert.True(Store.IsApproved(1001, 20801, previous.Start));
            // Time 1 is the second opening of the previous sheet, made after approving and going
            // back to the summary.
            var reopened = After(screens, "tap slViewPreviousTimeSheet", 1);
            Assert.Contains("This time sheet is locked.", reopened);
            Assert.Contains("- Approved by Tess Moreno today at", reopened);
            Assert.Equal(new[] { "1 Total Allocations", "0.00", "Total Hours", "15.50" }, Lines(reopened).SkipWhile(l => l != "1 Total Allocations").Take(4));
            var lines = Lines(screens.Last());
            Assert.Contains("== TimeSheetDetailsView:  ==", lines);
            Assert.Equal(new[] { "Front Counter", "CASH - Cashier", "8.00" }, lines.SkipWhile(l => l != "Front Counter").Take(3));
            // No input fields and no Save button means the day can no longer be edited.
            Assert.DoesNotContain(lines, l => l.StartsWith("[FIELD") || l.StartsWith("[BUTTON Save"));
        }

        [Fact]
        public void LogTodaysHoursFromTheTileThenClearThem()
        {
            // Logs 5 hours for food prep today, then sets them back to 0, so the shared seed data
            // ends as it began.
            var screens = Phone.RunScreens(As("timesheeter", "tap Log Today's Hours", "type PREP - Food Prep 5", "tap Save Hours", "back",
                "tap Log Today's Hours", "type PREP - Food Prep 0", "tap Save Hours", "back"));

            var opened = Lines(After(screens, "tap Log Today's Hours"));
            Assert.Contains("== TimeSheetDetailsView:  ==", opened);
            Assert.Contains("CURRENT PAY PERIOD:", opened);
            Assert.Contains("[FIELD PREP - Food Prep: 0.00]", opened);
            var saved = Lines(After(screens, "tap Save Hours"));
            Assert.Contains("[FIELD PREP - Food Prep: 5.00]", saved);
            // Logging 5 hours takes the pay period total from 13.00 to 18.00.
            Assert.Equal(new[] { "Today", "5.00", "Pay period", "18.00" }, saved.SkipWhile(l => l != "Today").Take(4));
            Assert.Equal(new[] { "Current Pay Period", "18.00", "Hours Logged" }, Lines(After(screens, "back")).SkipWhile(l => l != "Current Pay Period").Take(3));
            Assert.Equal(new[] { "Today", "0.00", "Pay period", "13.00" }, Lines(After(screens, "tap Save Hours", 1)).SkipWhile(l => l != "Today").Take(4));
            Assert.Equal(new[] { "Current Pay Period", "13.00", "Hours Logged" }, Lines(screens.Last()).SkipWhile(l => l != "Current Pay Period").Take(3));
            // Saving 0 removes today's row rather than keeping a row that holds zero.
            Assert.DoesNotContain(HoursOf(20801), h => h.Date == DateTime.Now.Date);
        }

        // Hours punched on the time clock show on the day beside the allocations and count in the totals.
        [Fact]
        public void PunchedHoursShowOnTheDayAndInTheTotals()
        {
            // An "In" punch at 7:00 and an "Out" punch at 9:30 make the 2.50 punched hours checked
            // below.
            var punches = new[] { (7.0, "In"), (9.5, "Out") }.Select(p => new PunchRecord { PunchId = Guid.NewGuid(), Time = DateTime.Now.Date.AddHours(p.Item1), Status = p.Item2, Activity = "Work" }).ToList();
            lock (Store.Sync)
                Store.PunchesOf(1001, 20801).AddRange(punches);
            List<string> lines;
            // The added punches are removed even if the run throws, so other tests in the "app"
            // collection see the seeded punches only.
            try
            {
                lines = Lines(Phone.Run(As("timesheeter", "tap Log Today's Hours")));
            }
            finally
            {
                lock (Store.Sync)
                    Store.PunchesOf(1001, 20801).RemoveAll(punches.Contains);
            }

            Assert.Equal(new[] { "Punched hours", "2.50" }, lines.SkipWhile(l => l != "Punched hours").Take(2));
            // Today shows only the punched 2.50, and the pay period total rises from 13.00 to
            // 15.50.
            Assert.Equal(new[] { "Today", "2.50", "Pay period", "15.50" }, lines.SkipWhile(l => l != "Today").Take(4));
        }

        [Fact]
        public void AddAnAllocationWithDepartmentAndLaborCodeThenEditIt()
        {
            // Creates a Kitchen allocation with the Cashier job, then opens it again and changes
            // its department to Front Counter.
            var screens = Phone.RunScreens(As("allocator", "tap Log Today's Hours", "tap + Add Allocation", "tap + Create allocation", "tap Department", "tap 100 - Kitchen",
                "tap Job", "tap Cashier", "tap Done", "tap CASH - Cashier", "tap Department", "tap 200 - Front Counter", "tap btnDone"));

            Assert.Equal(new[] { "Recently used", "[TAP Kitchen]", "Kitchen", "PREP - Food Prep" }, Lines(After(screens, "tap + Add Allocation")).SkipWhile(l => l != "Recently used").Take(4));
            Assert.Equal(new[] { "Department", "100 - Kitchen", "- Job | Cashier" }, Lines(After(screens, "tap Cashier")).SkipWhile(l => l != "Department").Take(3));
            Assert.Equal(new[] { "Kitchen", "CASH - Cashier", "[FIELD CASH - Cashier: 0.00]" }, Lines(After(screens, "tap Done")).SkipWhile(l => l != "Kitchen").Take(3));
            Assert.Contains("[BUTTON Edit Allocation (0.00 hrs)]", After(screens, "tap CASH - Cashier"));
            // Exactly one allocation for employee 20802 carries only the Cashier code. After the
            // edit it must hold department 302 and the current period's start.
            var added = AllocationsOf(20802).Single(a => a.LaborItemIds.SequenceEqual(new[] { Cashier }));
            Assert.Equal((302L, Store.TimeCards.PeriodOf(DateTime.Now.Date).Start), (added.DepartmentUid, added.PeriodStart));
            var lines = Lines(screens.Last());
            // Starting two lines above the code takes in the tap target and the department name
            // shown over it.
            Assert.Equal(new[] { "[TAP Front Counter]", "Front Counter", "CASH - Cashier", "[FIELD CASH - Cashier: 0.00]" }, lines.Skip(lines.IndexOf("CASH - Cashier") - 2).Take(4));
            Assert.DoesNotContain("Kitchen", lines);
        }

        [Fact]
        public void HoursTheAppOrTheServerRefuseAreNotStored()
        {
            // Snapshot used at the end to prove that no refused entry changed the stored hours.
            var before = HoursOf(20801).Select(h => (h.GroupId, h.Date, h.Hours)).ToList();
            // Sends -2, "abc" and 30 for today, dismisses the alert, moves back one day, and then
            // tries 22.
            var screens = Phone.RunScreens(As("timesheeter", "tap Log Today's Hours", "type PREP - Food Prep -2", "tap Save Hours", "type PREP - Food Prep abc", "tap Save Hours",
                "type PREP - Food Prep 30", "tap Save Hours", "tap OK", "tap leftArrow", "type PREP - Food Prep 22", "tap Save Hours"));

            // A negative or unreadable number on a new row is not sent; over a day's length, alone or
            // with the manager's 3 hours of the day, the server refuses.
            Assert.DoesNotContain("[ALERT", After(screens, "tap Save Hours", 0) + After(screens, "tap Save Hours", 1));
            Assert.Contains("[ALERT Error: Something went wrong. Please try again.] [OK]", After(screens, "tap Save Hours", 2));
            Assert.Contains("[FIELD PREP - Food Prep: 4.00]", After(screens, "tap leftArrow"));
            // On that day 22 plus the manager's 3 hours is 25, which is over 24, so this save is
            // refused too.
            Assert.Contains("[ALERT Error: Something went wrong. Please try again.] [OK]", After(screens, "tap Save Hours", 3));
            Assert.Equal(before, HoursOf(20801).Select(h => (h.GroupId, h.Date, h.Hours)).ToList());
        }

        [Fact]
        public void DeletingAnAllocationClearsTheOwnHoursAndKeepsTheManagersThenIsRefused()
        {
            // The first delete asks for confirmation and Yes clears only the user's own hours. A
            // second delete on the same allocation is refused because the manager's hours remain.
            var screens = Phone.RunScreens(As("allocator", "tap Log Today's Hours", "tap slDeleteAllocation", "tap Yes", "tap slDeleteAllocation", "tap OK"));

            var asked = After(screens, "tap slDeleteAllocation");
            Assert.Contains("[ALERT Delete Allocation: Your 5.00 hours on this allocation will be cleared.", asked);
            Assert.Contains("The 2.00 hours entered by your manager stay. Continue?] [Yes] [No]", asked);
            // Of the 7.00 hours, the user's 5.00 are cleared and the manager's 2.00 stay in the
            // period total.
            Assert.Equal(new[] { "Pay period", "2.00" }, Lines(After(screens, "tap Yes")).SkipWhile(l => l != "Pay period").Take(2));
            Assert.Contains("[ALERT Delete Allocation: This allocation has 2.00 hours entered by your manager, so it can't be deleted.] [OK]", After(screens, "tap slDeleteAllocation", 1));
            Assert.Single(AllocationsOf(20802), a => a.GroupId == Counter);
            // The only hours left on the allocation are the 2 hours with source "TimeCard".
            Assert.Equal(new[] { (2m, "TimeCard") }, HoursOf(20802).Where(h => h.GroupId == Counter).Select(h => (h.Hours, h.Source)));
        }

        [Fact]
        public void AnAllocationAddedByMistakeIsRemovedAndRepeatsAreNotAdded()
        {
            // Matches a department 302 allocation whose only code is food prep.
            bool IsCounterPrep(TimeSheetAllocation a) => a.DepartmentUid == 302 && a.LaborItemIds.SequenceEqual(new[] { FoodPrep });
            // The phone stays open so the store can be polled in the middle of the session; it is
            // disposed when the test ends.
            using var phone = new Phone();
            foreach (var command in As("allocator", "tap Log Today's Hours", "tap + Add Allocation", "tap + Create allocation", "tap Department", "tap 200 - Front Counter",
                "tap Job", "tap Food Prep", "tap + Add another allocation"))
                phone.Send(command);
            // Waits up to 60 seconds for the new allocation to reach the store before unchecking
            // it.
            var added = Until(() => AllocationsOf(20802).Where(IsCounterPrep).ToList(), l => l.Count > 0);
            // Unchecked again, then the recently used Kitchen with food prep and the counter without a code (on the sheet).
            foreach (var command in new[] { "tap PREP - Job",
                "tap Department", "tap 100 - Kitchen", "tap Job", "tap Food Prep", "tap + Add another allocation",
                "tap Department", "tap 200 - Front Counter", "tap Job", "tap Select One", "tap + Add another allocation" })
                phone.Send(command);
            // Collects every screen from both batches of commands.
            var screens = phone.Screens();

            // Adding it once must create exactly one record.
            Assert.Single(added);
            Assert.Equal(new[] { "Added", "[TAP 200 - Front Counter]", "200 - Front Counter", "PREP - Job" }, Lines(After(screens, "tap + Add another allocation")).SkipWhile(l => l != "Added").Take(4));
            // Unchecking the just-added entry removes the "Added" list.
            Assert.DoesNotContain("Added", Lines(After(screens, "tap PREP - Job")));
            Assert.Equal(new[] { "Department", "100 - Kitchen", "- Job | Food Prep" }, Lines(After(screens, "tap + Add another allocation", 1)).SkipWhile(l => l != "Department").Take(3));
            Assert.Equal(new[] { "Department", "200 - Front Counter", "- Job | Select One" }, Lines(screens.Last()).SkipWhile(l => l != "Department").Take(3));
            Assert.DoesNotContain("Added", Lines(screens.Last()));
            // Neither the unchecked entry nor a repeat of the recently used Kitchen food prep
            // allocation may be stored for that period.
            Assert.DoesNotContain(AllocationsOf(20802), a => IsCounterPrep(a) || a.LaborItemIds.SequenceEqual(new[] { FoodPrep }) && a.PeriodStart == added[0].PeriodStart);
            // The Front Counter entry without a code is already on the sheet, so there is still
            // just one of it.
            Assert.Single(AllocationsOf(20802), a => a.DepartmentUid == 302 && a.LaborItemIds.Count == 0);
        }

        [Fact]
        public void HoursAreANumberUpToADaysLengthInTheirPeriodAndNotAfterApproval()
        {
            // `ParseHours` gives a decimal from 0 up to the limit inclusive and null otherwise: 24
            // passes, 24.01 fails, and negative or non-numeric text fails.
            Assert.Equal(7.5m, TimeSheetRules.ParseHours("7.5000", 24));
            Assert.Equal(24m, TimeSheetRules.ParseHours("24", 24));
            Assert.Equal(0m, TimeSheetRules.ParseHours("0.0000", 24));
            Assert.Null(TimeSheetRules.ParseHours("24.01", 24));
            Assert.Null(TimeSheetRules.ParseHours("-1", 24));
            Assert.Null(TimeSheetRules.ParseHours("seven", 24));

            var current = Store.TimeCards.PeriodOf(DateTime.Now.Date);
            var previous = Store.TimeCards.PeriodOf(current.Start.AddDays(-1));
            // Three new allocations for employee 29801: two in the current period with departments
            // 301 and 302, and one in the previous period.
            var now = new TimeSheetAllocation { GroupId = Guid.NewGuid().ToString(), ClientId = 1001, EmployeeUid = 29801, DepartmentUid = 301, PeriodStart = current.Start, PeriodEnd = current.End };
            var other = new TimeSheetAllocation { GroupId = Guid.NewGuid().ToString(), ClientId = 1001, EmployeeUid = 29801, DepartmentUid = 302, PeriodStart = current.Start, PeriodEnd = current.End };
            var before = new TimeSheetAllocation { GroupId = Guid.NewGuid().ToString(), ClientId = 1001, EmployeeUid = 29801, DepartmentUid = 302, PeriodStart = previous.Start, PeriodEnd = previous.End };
            // Posts a total for one allocation on one day, with the date in invariant MM/dd/yyyy
            // form.
            PostedHours Post(TimeSheetAllocation a, DateTime d, string total) => new PostedHours { AllocationGroupId = a.GroupId, DisplayDate = d.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture), Total = total };
            // The lock is held across all the writes and reads, so the sequence below runs against
            // one consistent store.
            lock (Store.Sync)
            {
                Store.Allocations.Add(now);
                Store.Allocations.Add(other);
                Store.Allocations.Add(before);
                Assert.Null(TimeSheetRules.Apply(Store, 1001, 29801, new List<PostedHours> { Post(now, current.Start, "10.0000"), Post(before, previous.End, "8.0000") }));
                // 14.5 on one allocation plus 10 on the other comes to 24.5 for one day, so the
                // whole post is refused.
                Assert.Equal("A day can't hold more than 24 hours.", TimeSheetRules.Apply(Store, 1001, 29801, new List<PostedHours> { Post(now, current.Start, "14.5000"), Post(other, current.Start, "10") }));
                // A current-period day is refused for an allocation whose period is the previous
                // one.
                Assert.Equal("The day is not in the allocation's pay period.", TimeSheetRules.Apply(Store, 1001, 29801, new List<PostedHours> { Post(before, current.Start, "1") }));
                // 14 replaces the stored 10 on the same allocation and day, and stays within 24.
                Assert.Null(TimeSheetRules.Apply(Store, 1001, 29801, new List<PostedHours> { Post(now, current.Start, "14.0000") }));
                // Once the previous period has an approval record, even posting 0 for its days is
                // refused.
                Store.TimeCardApprovals.Add(new TimeCardApproval { ClientId = 1001, EmployeeUid = 29801, PeriodStart = previous.Start, DateApproved = DateTime.Now });
                Assert.Equal("The time sheet of this pay period is approved.", TimeSheetRules.Apply(Store, 1001, 29801, new List<PostedHours> { Post(before, previous.End, "0") }));
                // Posting 0 clears the current row, so only the previous period's 8 hours remain.
                Assert.Null(TimeSheetRules.Apply(Store, 1001, 29801, new List<PostedHours> { Post(now, current.Start, "0") }));

                var hours = Store.AllocationHoursOf(1001, 29801, DateTime.MinValue, DateTime.MaxValue);
                Assert.Equal(new[] { (before.GroupId, previous.End, 8m) }, hours.Select(h => (h.GroupId, h.Date, h.Hours)));
                // `Total` sums only the hours dated within the given range, so the previous period
                // holds 8 and the current period holds 0.
                Assert.Equal(8m, TimeSheetRules.Total(hours, previous.Start, previous.End));
                Assert.Equal(0m, TimeSheetRules.Total(hours, current.Start, current.End));
            }
        }

        [Fact]
        public void AnAllocationNeedsAKnownDepartmentAndOneCodePerCategoryAndMustNotRepeat()
        {
            var settings = Store.TimeCards;
            // The existing sheet holds a single allocation: department 301 with the food prep
            // code.
            var sheet = new[] { new TimeSheetAllocation { DepartmentUid = 301, LaborItemIds = new List<string> { FoodPrep } } };

            // The same department with a different code, or the same code in another department,
            // is not a repeat.
            Assert.Null(TimeSheetRules.RefuseAllocation(settings, 301, new List<string> { Cashier }, sheet, false));
            Assert.Null(TimeSheetRules.RefuseAllocation(settings, 302, new List<string> { FoodPrep }, sheet, false));
            Assert.Equal("This allocation is already on the time sheet.", TimeSheetRules.RefuseAllocation(settings, 301, new List<string> { FoodPrep }, sheet, false));
            Assert.Equal("The department was not found.", TimeSheetRules.RefuseAllocation(settings, 999, new List<string>(), sheet, false));
            // These two codes together are refused, and so is an unknown code id.
            Assert.Equal("The labor codes are not valid.", TimeSheetRules.RefuseAllocation(settings, 302, new List<string> { FoodPrep, Cashier }, sheet, false));
            Assert.Equal("The labor codes are not valid.", TimeSheetRules.RefuseAllocation(settings, 302, new List<string> { "unknown" }, sheet, false));
            // The last argument set to true refuses even a department with no codes.
            Assert.Equal("The time sheet of this pay period is approved.", TimeSheetRules.RefuseAllocation(settings, 302, new List<string>(), sheet, true));
        }
    }
}
