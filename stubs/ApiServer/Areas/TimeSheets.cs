// Stand-in for the app's time sheet service (mobiletimeservice timesheet: allocations and their hours per day).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// An allocation (a department with labor codes) belongs to one pay period of an employee;
    /// hours are stored per allocation and day. Daily, allocation and period totals are computed
    /// from the stored hours; pay periods and their approval are the time cards' (TimeCardsArea),
    /// and an approved period's days are locked.
    /// </summary>
    public static class TimeSheetsArea
    {
        const string Base = "/mobiletimeservice/api/v2/timesheet";

        public static void MapTimeSheets(this WebApplication app, Store store)
        {
            store.LoadTimeSheets(Path.Combine(AppContext.BaseDirectory, "seed.timesheets.json"));

            app.MapGet(Base + "/clients/{clientId}/employees/{employeeId}/timesheetsummary", (HttpRequest request, int clientId, long employeeId) =>
            {
                if (!Allowed(store, request, clientId, employeeId))
                {
                    return Requests.Unauthorized();
                }
                if (!TryDate(request.Query("date"), out var date))
                {
                    return Requests.Message(400, "The date is not valid.");
                }
                var current = store.TimeCards.PeriodOf(date);
                var previous = store.TimeCards.PeriodOf(current.Start.AddDays(-1));
                lock (store.Sync)
                {
                    return Results.Json(new Dictionary<string, object>
                    {
                        ["currentTimeSheetSummary"] = Summary(store, clientId, employeeId, current),
                        ["previousTimeSheetSummary"] = Summary(store, clientId, employeeId, previous),
                    }, Store.Json);
                }
            });

            app.MapGet(Base + "/clients/{clientId}/employees/{employeeId}/timesheetdailydetail", (HttpRequest request, int clientId, long employeeId) =>
            {
                if (!Allowed(store, request, clientId, employeeId))
                {
                    return Requests.Unauthorized();
                }
                // Without a period (the app sends 0001-01-01) the period is the one of the date.
                if (!TryDate(request.Query("date"), out var date))
                {
                    return Requests.Message(400, "The date is not valid.");
                }
                var period = store.TimeCards.PeriodOf(TryDate(request.Query("periodStartDate"), out var start) && start.Year > 1 ? start : date);
                lock (store.Sync)
                {
                    var locked = store.IsApproved(clientId, employeeId, period.Start);
                    var hours = store.AllocationHoursOf(clientId, employeeId, period.Start, period.End);
                    var days = Enumerable.Range(0, (period.End - period.Start).Days + 1).Select(i => period.Start.AddDays(i)).ToList();
                    return Results.Json(new Dictionary<string, object>
                    {
                        ["clientId"] = clientId,
                        ["employeeUid"] = employeeId,
                        ["startDate"] = Date(period.Start),
                        ["endDate"] = Date(period.End),
                        ["payPeriodStartDate"] = Date(period.Start),
                        ["payPeriodEndDate"] = Date(period.End),
                        ["timeCardDays"] = days.Select(d => new Dictionary<string, object>
                        {
                            ["displayDate"] = d.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture),
                            ["isLocked"] = locked,
                            ["hourList"] = hours.Where(h => h.Date == d).Select(h => HourReply(store, h)).ToList(),
                        }).ToList(),
                        ["dateHours"] = days.Select(d => new Dictionary<string, object>
                        {
                            ["date"] = Date(d),
                            ["hours"] = TimeSheetRules.Total(hours, d, d),
                        }).ToList(),
                    }, Store.Json);
                }
            });

            app.MapGet(Base + "/clients/{clientId}/employees/{employeeId}/timesheetdailyallocations", (HttpRequest request, int clientId, long employeeId) =>
            {
                if (!Allowed(store, request, clientId, employeeId))
                {
                    return Requests.Unauthorized();
                }
                if (!TryDate(request.Query("startDate"), out var first) || !TryDate(request.Query("endDate"), out var last) || last < first)
                {
                    return Requests.Message(400, "The dates are not valid.");
                }
                lock (store.Sync)
                {
                    var hours = store.AllocationHoursOf(clientId, employeeId, first, last);
                    var days = Enumerable.Range(0, (last - first).Days + 1).Select(i => first.AddDays(i)).ToList();
                    var total = TimeSheetRules.Total(hours, first, last);
                    // Punched hours are the time card's: the worked punch pairs of each day.
                    var punched = PunchRules.Card(store.PunchesOf(clientId, employeeId), DateTime.Now, store.TimeCards.MaxShiftHours).Pairs
                        .Where(p => p.Hours > 0 && p.Date >= first && p.Date <= last)
                        .GroupBy(p => p.Date, (d, pairs) => (Date: d, Hours: pairs.Sum(p => p.Hours))).ToList();
                    var unallocated = punched.Sum(p => p.Hours);
                    return Results.Json(new Dictionary<string, object>
                    {
                        ["allocationDetails"] = store.AllocationsOf(clientId, employeeId, first, last).Select(a => AllocationReply(store, a, hours.Where(h => h.GroupId == a.GroupId).ToList())).ToList(),
                        ["dayTotals"] = days.Select(d => new Dictionary<string, object>
                        {
                            ["key"] = Date(d),
                            ["value"] = new Dictionary<string, object> { ["total"] = TimeSheetRules.Total(hours, d, d), ["displayHhMm"] = false, ["totalString"] = TimeSheetRules.Text(TimeSheetRules.Total(hours, d, d)) },
                        }).ToList(),
                        ["unAllocatedHours"] = punched.Select(p => new Dictionary<string, object>
                        {
                            ["clientId"] = clientId,
                            ["employeeUid"] = employeeId,
                            ["earningCodeUid"] = PunchRules.RegularCode,
                            ["displayDate"] = Date(p.Date),
                            ["startDateTime"] = Date(p.Date),
                            ["endDateTime"] = Date(p.Date),
                            ["displayEarning"] = PunchRules.RegularDescription,
                            ["total"] = p.Hours,
                            ["totalString"] = TimeSheetRules.Text(p.Hours),
                        }).ToList(),
                        ["unallocatedTotalHours"] = unallocated,
                        ["payPeriodUnallocatedTotalHoursString"] = TimeSheetRules.Text(unallocated),
                        ["displayHhMm"] = false,
                        ["allocationTotal"] = total,
                        ["allocationTotalString"] = TimeSheetRules.Text(total),
                    }, Store.Json);
                }
            });

            app.MapDelete(Base + "/deleteallocation/{groupId}", (HttpRequest request, string groupId) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                lock (store.Sync)
                {
                    var allocation = store.FindAllocation(session.ClientId, session.EmployeeUid, groupId);
                    if (allocation == null)
                    {
                        return Requests.Message(404, "The allocation was not found.");
                    }
                    if (store.IsApproved(allocation.ClientId, allocation.EmployeeUid, allocation.PeriodStart))
                    {
                        return Results.Json(false, Store.Json);
                    }
                    // The employee's own hours go; hours someone else entered keep the allocation.
                    store.TimeSheetHours.RemoveAll(h => h.GroupId == allocation.GroupId && TimeSheetRules.IsOwn(h));
                    if (!store.TimeSheetHours.Any(h => h.GroupId == allocation.GroupId))
                    {
                        store.Allocations.Remove(allocation);
                    }
                    return Results.Json(true, Store.Json);
                }
            });

            app.MapPost(Base + "/allocation/hours", async (HttpRequest request) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                var posted = await JsonSerializer.DeserializeAsync<List<PostedHours>>(request.Body, Store.Json);
                lock (store.Sync)
                {
                    var refusal = TimeSheetRules.Apply(store, session.ClientId, session.EmployeeUid, posted ?? new List<PostedHours>());
                    return refusal == null ? Results.Json(true, Store.Json) : Requests.Message(400, refusal);
                }
            });

            app.MapPost(Base + "/allocation", async (HttpRequest request) => await SaveAllocation(store, request, false));
            app.MapPut(Base + "/allocation", async (HttpRequest request) => await SaveAllocation(store, request, true));
        }

        /// <summary>
        /// Adds an allocation (POST) or changes the department and labor codes of one (PUT). An
        /// edit without a group id (some of its hours were entered by someone else) makes a new
        /// allocation and moves the listed hours of the employee to it.
        /// </summary>
        static async System.Threading.Tasks.Task<IResult> SaveAllocation(Store store, HttpRequest request, bool edit)
        {
            var session = store.FindSession(request);
            if (session == null)
            {
                return Requests.Unauthorized();
            }
            var posted = await JsonSerializer.DeserializeAsync<PostedAllocation>(request.Body, Store.Json);
            if (posted == null || !long.TryParse(posted.DepartmentUid, out var departmentUid) || !TryDate(posted.StartDateTime, out var start))
            {
                return Requests.Message(400, "The allocation is not valid.");
            }
            var settings = store.TimeCards;
            var period = settings.PeriodOf(start);
            var itemIds = (posted.TimeAllocationLaborCategory ?? new List<PostedLaborCategory>()).Select(c => c.LaborCategoryItemId).ToList();
            lock (store.Sync)
            {
                var existing = edit && posted.GroupId != Guid.Empty.ToString() ? store.FindAllocation(session.ClientId, session.EmployeeUid, posted.GroupId) : null;
                if (edit && posted.GroupId != Guid.Empty.ToString() && existing == null)
                {
                    return Requests.Message(404, "The allocation was not found.");
                }
                var others = store.AllocationsOf(session.ClientId, session.EmployeeUid, period.Start, period.End).Where(a => a != existing);
                var refusal = TimeSheetRules.RefuseAllocation(settings, departmentUid, itemIds, others, store.IsApproved(session.ClientId, session.EmployeeUid, period.Start));
                if (refusal != null)
                {
                    return Requests.Message(409, refusal);
                }
                var allocation = existing ?? new TimeSheetAllocation
                {
                    GroupId = Guid.NewGuid().ToString(),
                    ClientId = session.ClientId,
                    EmployeeUid = session.EmployeeUid,
                    PeriodStart = period.Start,
                    PeriodEnd = period.End,
                };
                allocation.DepartmentUid = departmentUid;
                allocation.LaborItemIds = itemIds;
                if (existing == null)
                {
                    store.Allocations.Add(allocation);
                }
                if (edit && existing == null)
                {
                    var moved = (posted.AllocationHours ?? new List<PostedHours>()).Select(h => h.HourId).ToList();
                    foreach (var hour in store.TimeSheetHours.Where(h => moved.Contains(h.HourId) && TimeSheetRules.IsOwn(h) && store.FindAllocation(session.ClientId, session.EmployeeUid, h.GroupId) != null))
                    {
                        hour.GroupId = allocation.GroupId;
                    }
                }
                return Results.Json(new Dictionary<string, object>
                {
                    ["clientId"] = allocation.ClientId,
                    ["employeeUid"] = allocation.EmployeeUid.ToString(CultureInfo.InvariantCulture),
                    ["departmentUid"] = allocation.DepartmentUid.ToString(CultureInfo.InvariantCulture),
                    ["departmentName"] = settings.DepartmentName(allocation.DepartmentUid),
                    ["jobCategoryItemIds"] = allocation.LaborItemIds,
                    ["startDateTime"] = allocation.PeriodStart.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                    ["endDateTime"] = allocation.PeriodEnd.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                    ["groupId"] = allocation.GroupId,
                }, Store.Json);
            }
        }

        static bool Allowed(Store store, HttpRequest request, int clientId, long employeeId)
        {
            var session = store.FindSession(request);
            return session != null && session.ClientId == clientId && session.EmployeeUid == employeeId;
        }

        static bool TryDate(string text, out DateTime date)
        {
            var parsed = DateTime.TryParse(text, CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out date);
            date = date.Date;
            return parsed;
        }

        static string Date(DateTime date)
        {
            return date.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        }

        static Dictionary<string, object> Summary(Store store, int clientId, long employeeId, Period period)
        {
            var hours = store.AllocationHoursOf(clientId, employeeId, period.Start, period.End);
            var total = TimeSheetRules.Total(hours, period.Start, period.End);
            return new Dictionary<string, object>
            {
                ["startDate"] = Date(period.Start),
                ["endDate"] = Date(period.End),
                ["departmentHourEarnings"] = store.AllocationsOf(clientId, employeeId, period.Start, period.End).Select(a =>
                {
                    var own = hours.Where(h => h.GroupId == a.GroupId).ToList();
                    var sum = own.Sum(h => h.Hours);
                    return new Dictionary<string, object>
                    {
                        ["departmentName"] = store.TimeCards.DepartmentName(a.DepartmentUid),
                        ["departmentUid"] = a.DepartmentUid,
                        ["departmentLabel"] = store.TimeCards.DepartmentName(a.DepartmentUid),
                        ["laborCodes"] = LaborCodes(store, a),
                        ["allocation"] = a.GroupId,
                        ["hourEarnings"] = sum > 0 ? new[] { new Dictionary<string, object> { ["earningCode"] = PunchRules.RegularCode, ["earningCodeDescription"] = PunchRules.RegularDescription, ["total"] = sum, ["totalString"] = TimeSheetRules.Text(sum) } } : new Dictionary<string, object>[0],
                        ["totalHourEarnings"] = sum,
                        ["toTotalHourEarningsString"] = TimeSheetRules.Text(sum),
                    };
                }).ToList(),
                ["allocationEarningTotal"] = total > 0 ? new[] { new Dictionary<string, object> { ["earningCode"] = PunchRules.RegularDescription, ["total"] = total, ["payCategory"] = PunchRules.RegularCode, ["totalString"] = TimeSheetRules.Text(total) } } : new Dictionary<string, object>[0],
                ["allocationTotal"] = total,
                ["displayHhMm"] = false,
                ["allocationTotalString"] = TimeSheetRules.Text(total),
            };
        }

        static string LaborCodes(Store store, TimeSheetAllocation allocation)
        {
            return string.Join(", ", Items(store, allocation).Select(i => i.Item.Code + " - " + i.Item.Name));
        }

        static IEnumerable<(SeedLaborCategory Category, SeedLaborItem Item)> Items(Store store, TimeSheetAllocation allocation)
        {
            return store.TimeCards.LaborCategories.SelectMany(c => c.Items.Select(i => (c, i))).Where(p => allocation.LaborItemIds.Contains(p.i.Id));
        }

        static Dictionary<string, object> AllocationReply(Store store, TimeSheetAllocation allocation, List<TimeSheetHour> hours)
        {
            var total = hours.Sum(h => h.Hours);
            return new Dictionary<string, object>
            {
                ["timeAllocationId"] = allocation.GroupId,
                ["clientId"] = allocation.ClientId,
                ["departmentUid"] = allocation.DepartmentUid,
                ["departmentName"] = store.TimeCards.DepartmentName(allocation.DepartmentUid),
                ["employeeUid"] = allocation.EmployeeUid,
                ["startDateTime"] = Date(allocation.PeriodStart),
                ["endDateTime"] = Date(allocation.PeriodEnd),
                ["jobCategoryItemIds"] = allocation.LaborItemIds,
                ["timeAllocationLaborCategory"] = Items(store, allocation).Select(p => new Dictionary<string, object>
                {
                    ["laborCategoryId"] = p.Category.Id,
                    ["laborCategoryItemId"] = p.Item.Id,
                    ["clientId"] = allocation.ClientId,
                    ["employeeUid"] = allocation.EmployeeUid,
                    ["name"] = p.Item.Name,
                    ["laborCode"] = p.Item.Code,
                }).ToList(),
                ["groupId"] = allocation.GroupId,
                ["allocationHours"] = hours.Select(h => HourReply(store, h)).ToList(),
                ["payPeriodTotalHours"] = total,
                ["displayHhMm"] = false,
                ["hourAddedFromTimeCard"] = hours.Any(h => !TimeSheetRules.IsOwn(h)),
                ["payPeriodTotalHoursString"] = TimeSheetRules.Text(total),
            };
        }

        static Dictionary<string, object> HourReply(Store store, TimeSheetHour hour)
        {
            var allocation = store.Allocations.First(a => a.GroupId == hour.GroupId);
            return new Dictionary<string, object>
            {
                ["hourId"] = hour.HourId,
                ["clientId"] = allocation.ClientId,
                ["employeeUid"] = allocation.EmployeeUid,
                ["departmentUid"] = allocation.DepartmentUid,
                ["earningCodeUid"] = PunchRules.RegularCode,
                ["displayDate"] = Date(hour.Date),
                ["startDateTime"] = Date(hour.Date),
                ["endDateTime"] = Date(hour.Date),
                ["displayDepartment"] = store.TimeCards.DepartmentName(allocation.DepartmentUid),
                ["displayEarning"] = PunchRules.RegularDescription,
                ["total"] = hour.Hours,
                ["totalString"] = TimeSheetRules.Text(hour.Hours),
                ["canBeProcessed"] = true,
                ["allocationDayTotal"] = hour.Hours,
                ["allocationHourAssociation"] = new Dictionary<string, object> { ["allocationGroupId"] = hour.GroupId, ["source"] = hour.Source },
                ["laborHourAssociations"] = Items(store, allocation).Select(p => new Dictionary<string, object>
                {
                    ["laborCategoryId"] = p.Category.Id,
                    ["laborCategoryItemId"] = p.Item.Id,
                    ["laborCategoryItemName"] = p.Item.Name,
                    ["clientId"] = allocation.ClientId,
                    ["employeeUid"] = allocation.EmployeeUid,
                }).ToList(),
            };
        }
    }

    /// <summary>
    /// The hours and allocation rules of time sheets.
    /// </summary>
    public static class TimeSheetRules
    {
        /// <summary>
        /// Where hours entered on the time sheet come from; other sources (a manager on the time
        /// card) are not the employee's to change.
        /// </summary>
        public const string OwnSource = "ProjectTimesheet";

        public static bool IsOwn(TimeSheetHour hour)
        {
            return string.Equals(hour.Source, OwnSource, StringComparison.OrdinalIgnoreCase);
        }

        public static decimal Total(IEnumerable<TimeSheetHour> hours, DateTime first, DateTime last)
        {
            return hours.Where(h => h.Date >= first && h.Date <= last).Sum(h => h.Hours);
        }

        public static string Text(decimal hours)
        {
            return hours.ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The hours of a text ("7.5000"), or null when it is not a number from 0 to a day's length.
        /// </summary>
        public static decimal? ParseHours(string text, decimal maxDayHours)
        {
            if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var hours) || hours < 0 || hours > maxDayHours)
            {
                return null;
            }
            return Math.Round(hours, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Stores the posted hours of the employee's allocations, all or none: each must be a
        /// number from 0 to a day's length, on a day of its allocation's pay period, in a period
        /// not approved, and no day may then hold more than a day's length in all. Zero removes
        /// the day's hours. Returns the reason of a refusal, or null.
        /// </summary>
        public static string Apply(Store store, int clientId, long employeeUid, List<PostedHours> posted)
        {
            var max = store.TimeSheets.MaxDayHours;
            var changes = new List<(TimeSheetAllocation Allocation, DateTime Date, decimal Hours)>();
            foreach (var entry in posted)
            {
                var allocation = store.FindAllocation(clientId, employeeUid, entry.AllocationGroupId);
                if (allocation == null)
                {
                    return "The allocation was not found.";
                }
                var hours = ParseHours(entry.Total, max);
                if (hours == null)
                {
                    return "Hours must be a number from 0 to " + max.ToString(CultureInfo.InvariantCulture) + ".";
                }
                if (!DateTime.TryParseExact(entry.DisplayDate, "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
                    || date < allocation.PeriodStart || date > allocation.PeriodEnd)
                {
                    return "The day is not in the allocation's pay period.";
                }
                if (store.IsApproved(clientId, employeeUid, allocation.PeriodStart))
                {
                    return "The time sheet of this pay period is approved.";
                }
                changes.Add((allocation, date, hours.Value));
            }

            // The days' totals once the change is made: own hours of the changed allocations are replaced.
            foreach (var day in changes.GroupBy(c => c.Date))
            {
                var kept = store.AllocationHoursOf(clientId, employeeUid, day.Key, day.Key)
                    .Where(h => !(IsOwn(h) && day.Any(c => c.Allocation.GroupId == h.GroupId)))
                    .Sum(h => h.Hours);
                if (kept + day.GroupBy(c => c.Allocation.GroupId).Sum(g => g.Last().Hours) > max)
                {
                    return "A day can't hold more than " + max.ToString(CultureInfo.InvariantCulture) + " hours.";
                }
            }

            foreach (var change in changes)
            {
                var hour = store.TimeSheetHours.FirstOrDefault(h => h.GroupId == change.Allocation.GroupId && h.Date == change.Date && IsOwn(h));
                if (change.Hours == 0)
                {
                    store.TimeSheetHours.Remove(hour);
                }
                else if (hour != null)
                {
                    hour.Hours = change.Hours;
                }
                else
                {
                    store.TimeSheetHours.Add(new TimeSheetHour { HourId = Guid.NewGuid().ToString(), GroupId = change.Allocation.GroupId, Date = change.Date, Hours = change.Hours, Source = OwnSource });
                }
            }
            return null;
        }

        /// <summary>
        /// The reason an allocation can't be saved, or null: the department and labor codes must
        /// exist, one code at most per labor category, not repeat another allocation of the
        /// period (same department and codes), and the period must not be approved.
        /// </summary>
        public static string RefuseAllocation(TimeCardSettings settings, long departmentUid, List<string> itemIds, IEnumerable<TimeSheetAllocation> others, bool periodApproved)
        {
            if (periodApproved)
            {
                return "The time sheet of this pay period is approved.";
            }
            if (!settings.Departments.Any(d => d.Uid == departmentUid))
            {
                return "The department was not found.";
            }
            var categories = itemIds.Select(id => settings.LaborCategories.FirstOrDefault(c => c.Items.Any(i => i.Id == id))).ToList();
            if (categories.Any(c => c == null) || categories.Distinct().Count() != categories.Count)
            {
                return "The labor codes are not valid.";
            }
            if (others.Any(a => a.DepartmentUid == departmentUid && a.LaborItemIds.OrderBy(i => i).SequenceEqual(itemIds.OrderBy(i => i))))
            {
                return "This allocation is already on the time sheet.";
            }
            return null;
        }
    }

    public class TimeSheetAllocation
    {
        public string GroupId { get; set; }
        public int ClientId { get; set; }
        public long EmployeeUid { get; set; }
        public long DepartmentUid { get; set; }
        public List<string> LaborItemIds { get; set; } = new List<string>();
        public DateTime PeriodStart { get; set; }
        public DateTime PeriodEnd { get; set; }
    }

    public class TimeSheetHour
    {
        public string HourId { get; set; }
        public string GroupId { get; set; }
        public DateTime Date { get; set; }
        public decimal Hours { get; set; }
        public string Source { get; set; }
    }

    /// <summary>
    /// One posted hour (the app's TimeSheetAllocationHours; AllocationHour in an allocation).
    /// </summary>
    public class PostedHours
    {
        public string AllocationGroupId { get; set; }
        public string HourId { get; set; }
        public string DisplayDate { get; set; }
        public string Total { get; set; }
    }

    public class PostedAllocation
    {
        public string GroupId { get; set; }
        public string DepartmentUid { get; set; }
        public string StartDateTime { get; set; }
        public List<PostedLaborCategory> TimeAllocationLaborCategory { get; set; }
        public List<PostedHours> AllocationHours { get; set; }
    }

    public class PostedLaborCategory
    {
        public string LaborCategoryId { get; set; }
        public string LaborCategoryItemId { get; set; }
    }

    public class TimeSheetSettings
    {
        public decimal MaxDayHours { get; set; } = 24;
        public Dictionary<string, Dictionary<string, bool>> AccessProfiles { get; set; } = new Dictionary<string, Dictionary<string, bool>>();
        public List<SeedUser> Users { get; set; } = new List<SeedUser>();
        public List<SeedAllocation> Allocations { get; set; } = new List<SeedAllocation>();
    }

    public class SeedAllocation
    {
        public string GroupId { get; set; }
        public int ClientId { get; set; }
        public long EmployeeUid { get; set; }
        public int PeriodsAgo { get; set; }
        public long DepartmentUid { get; set; }
        public List<string> LaborItemIds { get; set; } = new List<string>();
        public List<SeedAllocationHours> Hours { get; set; } = new List<SeedAllocationHours>();
    }

    public class SeedAllocationHours
    {
        public int DaysAgo { get; set; }
        public decimal Hours { get; set; }
        public string Source { get; set; } = TimeSheetRules.OwnSource;
    }

    public partial class Store
    {
        /// <summary>
        /// The store of the server started last, for tests running it in-process.
        /// </summary>
        public static Store TimeSheetsStore { get; private set; }

        public TimeSheetSettings TimeSheets { get; private set; }

        public List<TimeSheetAllocation> Allocations { get; } = new List<TimeSheetAllocation>();

        public List<TimeSheetHour> TimeSheetHours { get; } = new List<TimeSheetHour>();

        public TimeSheetAllocation FindAllocation(int clientId, long employeeUid, string groupId)
        {
            return Allocations.FirstOrDefault(a => a.ClientId == clientId && a.EmployeeUid == employeeUid && a.GroupId == groupId);
        }

        /// <summary>
        /// The employee's allocations of the pay periods that overlap the days first to last.
        /// </summary>
        public List<TimeSheetAllocation> AllocationsOf(int clientId, long employeeUid, DateTime first, DateTime last)
        {
            return Allocations.Where(a => a.ClientId == clientId && a.EmployeeUid == employeeUid && a.PeriodStart <= last && a.PeriodEnd >= first).ToList();
        }

        /// <summary>
        /// The hours of the employee's allocations on the days first to last.
        /// </summary>
        public List<TimeSheetHour> AllocationHoursOf(int clientId, long employeeUid, DateTime first, DateTime last)
        {
            var groups = Allocations.Where(a => a.ClientId == clientId && a.EmployeeUid == employeeUid).Select(a => a.GroupId).ToList();
            return TimeSheetHours.Where(h => groups.Contains(h.GroupId) && h.Date >= first && h.Date <= last).OrderBy(h => h.Date).ToList();
        }

        /// <summary>
        /// Reads the area's seed: the day's length, extra users and access profiles, and the seeded
        /// allocations (pay periods ago, hours days ago, so they stay around today). Pay periods are
        /// the time cards', so LoadTimeCards runs first.
        /// </summary>
        public void LoadTimeSheets(string path)
        {
            var seed = JsonSerializer.Deserialize<TimeSheetSettings>(File.ReadAllText(path), Json);
            var today = DateTime.Now.Date;
            TimeSheetsStore = this;
            lock (Sync)
            {
                TimeSheets = seed;
                foreach (var profile in seed.AccessProfiles)
                {
                    Seed.AccessProfiles[profile.Key] = profile.Value;
                }
                Seed.Users.AddRange(seed.Users);
                foreach (var allocation in seed.Allocations)
                {
                    var period = TimeCards.PeriodOf(today);
                    for (var i = 0; i < allocation.PeriodsAgo; i++)
                    {
                        period = TimeCards.PeriodOf(period.Start.AddDays(-1));
                    }
                    Allocations.Add(new TimeSheetAllocation
                    {
                        GroupId = allocation.GroupId,
                        ClientId = allocation.ClientId,
                        EmployeeUid = allocation.EmployeeUid,
                        DepartmentUid = allocation.DepartmentUid,
                        LaborItemIds = allocation.LaborItemIds,
                        PeriodStart = period.Start,
                        PeriodEnd = period.End,
                    });
                    foreach (var hours in allocation.Hours)
                    {
                        TimeSheetHours.Add(new TimeSheetHour { HourId = Guid.NewGuid().ToString(), GroupId = allocation.GroupId, Date = today.AddDays(-hours.DaysAgo), Hours = hours.Hours, Source = hours.Source });
                    }
                }
            }
        }
    }
}
