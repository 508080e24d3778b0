// Stand-in for the app's time-off and calendar API (mobiletimeservice absencemanagement, calendar and schedule routes).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// Employees' time-off policies, accruals, shifts and requests. A request is stored as Pending;
    /// cancelling a pending one or withdrawing an approved one marks it Canceled. Balances are the
    /// accruals up to today less the hours of approved and pending requests.
    /// </summary>
    public static class TimeOffArea
    {
        const string Time = "/mobiletimeservice/api";
        const string Absence = Time + "/v2/absencemanagement";

        public static void MapTimeOff(this WebApplication app, Store store)
        {
            var seed = JsonSerializer.Deserialize<TimeOffSeed>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.timeoff.json")), Store.Json);
            foreach (var profile in seed.AccessProfiles)
            {
                store.Seed.AccessProfiles[profile.Key] = profile.Value;
            }
            store.Seed.Users.AddRange(seed.Users);
            store.TimeOff = new TimeOffBook(seed, DateTime.Today);

            app.MapGet(Absence + "/clients/{clientId}/employees/{empUid}/benefitHoursBalances", (HttpRequest request, int clientId, long empUid) =>
                Employee(store, request, clientId, empUid, employee => Results.Json(new BalancesReply { Balances = store.TimeOff.Balances(employee) }, Store.Json)));

            app.MapGet(Absence + "/clients/{clientId}/employees/{empUid}/timeOffRequests", (HttpRequest request, int clientId, long empUid) =>
                Employee(store, request, clientId, empUid, employee => Results.Json(employee.Requests.OrderBy(r => r.FromDate).Select(r => store.TimeOff.Summary(employee, r)).ToList(), Store.Json)));

            app.MapGet(Time + "/v3/absencemanagement/timeOffRequests/{requestId}/clients/{clientId}/employees/{empUid}", (HttpRequest request, string requestId, int clientId, long empUid) =>
                Employee(store, request, clientId, empUid, employee =>
                {
                    var found = employee.Requests.FirstOrDefault(r => r.Id == requestId);
                    return found == null
                        ? Requests.Message(404, "Time off request not found.")
                        : Results.Json(store.TimeOff.Details(store, employee, found, request.Query("hasSchedule") == "true"), Store.Json);
                }));

            app.MapPost(Absence + "/timeOffRequests", async (HttpRequest request) =>
                await Save(store, request, null));

            app.MapPost(Time + "/v3/absencemanagement/timeOffRequests", async (HttpRequest request) =>
                await Save(store, request, null));

            app.MapPut(Time + "/v3/absencemanagement/timeOffRequests/update", async (HttpRequest request) =>
                await Save(store, request, "update"));

            app.MapDelete(Absence + "/clients/{clientId}/employees/{empUid}/timeOffRequests/{requestId}", (HttpRequest request, int clientId, long empUid, string requestId) =>
                Employee(store, request, clientId, empUid, employee =>
                {
                    var found = employee.Requests.FirstOrDefault(r => r.Id == requestId && r.Status == "Pending");
                    if (found == null)
                    {
                        return Requests.Message(404, "No pending time off request to cancel.");
                    }
                    found.Status = "Canceled";
                    found.StatusUpdateDate = DateTime.Now;
                    return Results.Ok();
                }));

            app.MapMethods(Absence + "/cancelapprovedtimeoffrequest", new[] { "PATCH" }, async (HttpRequest request) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                var body = await JsonSerializer.DeserializeAsync<StatusChange>(request.Body, Store.Json);
                lock (store.Sync)
                {
                    var employee = store.TimeOff.Find(session.ClientId, session.EmployeeUid);
                    var found = employee?.Requests.FirstOrDefault(r => r.Id == body.TimeOffRequestId.ToString());
                    if (found == null || found.Status != "Approved" || body.Status != "Canceled")
                    {
                        return Requests.Message(406, "Only an approved request can be withdrawn.");
                    }
                    found.Status = "Canceled";
                    found.StatusUpdateDate = DateTime.Now;
                    if (!string.IsNullOrWhiteSpace(body.Comment))
                    {
                        found.Comments.Add(new CommentReply { Comment = body.Comment, Source = "Employee", TimeStamp = DateTime.Now });
                    }
                    return Results.Ok();
                }
            });

            app.MapGet(Time + "/v2/client/{clientId}/employee/{employeeId}/schedule", (HttpRequest request, int clientId, long employeeId) =>
                Employee(store, request, clientId, employeeId, employee =>
                {
                    var today = DateTime.Today;
                    return Results.Json(store.TimeOff.Schedule(employee, today.AddDays(-7), today.AddMonths(3)), Store.Json);
                }));

            app.MapGet(Time + "/v2/calendar/clients/{clientId}/employees/{employeeId}", (HttpRequest request, int clientId, long employeeId) =>
                Employee(store, request, clientId, employeeId, employee => Results.Json(store.TimeOff.Calendar(employee, DateTime.Today, store.Pay?.Employees.FirstOrDefault(e => e.EmployeeUid == employeeId)), Store.Json)));
        }

        /// <summary>
        /// Runs reply for the employee of the route when the caller is signed in at that client.
        /// </summary>
        static IResult Employee(Store store, HttpRequest request, int clientId, long empUid, Func<TimeOffEmployee, IResult> reply)
        {
            var session = store.FindSession(request);
            if (session == null)
            {
                return Requests.Unauthorized();
            }
            if (session.ClientId != clientId)
            {
                return Requests.Message(403, "Not allowed for this client.");
            }
            lock (store.Sync)
            {
                return reply(store.TimeOff.Find(clientId, empUid));
            }
        }

        /// <summary>
        /// Stores a new request as Pending, or (mode "update") replaces the days, policy and comment
        /// of a pending one. Refused with 400 and a message the app shows as it is.
        /// </summary>
        static async Task<IResult> Save(Store store, HttpRequest request, string mode)
        {
            var session = store.FindSession(request);
            if (session == null)
            {
                return Requests.Unauthorized();
            }
            var body = await JsonSerializer.DeserializeAsync<RequestBody>(request.Body, Store.Json);
            lock (store.Sync)
            {
                var employee = store.TimeOff.Find(session.ClientId, body.EmployeeId != 0 ? body.EmployeeId : session.EmployeeUid);
                var benefit = employee.Benefits.FirstOrDefault(b => b.BenefitId == body.BenefitId)
                    ?? employee.Benefits.FirstOrDefault(b => string.Equals(b.BenefitCode, body.BenefitCode, StringComparison.OrdinalIgnoreCase));
                var error = TimeOffBook.Check(body, benefit);
                if (error != null)
                {
                    return Results.Text(error, statusCode: 400);
                }

                var stored = mode == "update" ? employee.Requests.FirstOrDefault(r => r.Id == body.TimeOffRequestId?.ToString()) : new TimeOffRecord { Status = "Pending" };
                if (stored == null || stored.Status != "Pending")
                {
                    return Results.Text("Only a pending request can be changed.", statusCode: 400);
                }
                var clash = employee.Requests.FirstOrDefault(r => r != stored && r.Active && r.Days.Any(d => body.Days.Any(n => n.Date.Date == d.Date.Date)));
                if (clash != null)
                {
                    return Results.Text("You already have time off on " + clash.Days.First(d => body.Days.Any(n => n.Date.Date == d.Date.Date)).Date.ToString("MMM dd") + ".", statusCode: 400);
                }

                stored.BenefitId = benefit.BenefitId;
                stored.Days = body.Days.OrderBy(d => d.Date).ToList();
                stored.StatusUpdateDate = DateTime.Now;
                if (!string.IsNullOrWhiteSpace(body.Comment) && stored.Comments.LastOrDefault()?.Comment != body.Comment)
                {
                    stored.Comments.Add(new CommentReply { Comment = body.Comment, Source = "Employee", TimeStamp = DateTime.Now });
                }
                if (mode != "update")
                {
                    stored.Id = Guid.NewGuid().ToString();
                    stored.Created = DateTime.Now;
                    employee.Requests.Add(stored);
                }
                return Results.Ok();
            }
        }
    }

    public partial class Store
    {
        public TimeOffBook TimeOff { get; set; }
    }

    /// <summary>
    /// The time-off data of every seeded employee and the arithmetic on it.
    /// </summary>
    public class TimeOffBook
    {
        readonly TimeOffSeed _seed;

        public List<TimeOffEmployee> Employees { get; }

        public TimeOffBook(TimeOffSeed seed, DateTime today)
        {
            _seed = seed;
            Employees = seed.Employees;
            foreach (var employee in Employees)
            {
                employee.Requests = employee.SeedRequests.Select(r => new TimeOffRecord
                {
                    Id = Guid.NewGuid().ToString(),
                    BenefitId = r.BenefitId,
                    Status = r.Status,
                    Created = today.AddDays(-3),
                    StatusUpdateDate = today.AddDays(-2),
                    Days = Enumerable.Range(0, r.Days).Select(i => new DayBody { Date = today.AddDays(r.StartInDays + i), Hours = r.HoursPerDay }).ToList(),
                    Comments = string.IsNullOrEmpty(r.Comment) ? new List<CommentReply>() : new List<CommentReply> { new CommentReply { Comment = r.Comment, Source = "Employee", TimeStamp = today.AddDays(-3) } },
                }).ToList();
            }
        }

        /// <summary>
        /// The employee's record, created empty for employees the seed doesn't list.
        /// </summary>
        public TimeOffEmployee Find(int clientId, long employeeUid)
        {
            var employee = Employees.FirstOrDefault(e => e.ClientId == clientId && e.EmployeeUid == employeeUid);
            if (employee == null)
            {
                employee = new TimeOffEmployee { ClientId = clientId, EmployeeUid = employeeUid };
                Employees.Add(employee);
            }
            return employee;
        }

        /// <summary>
        /// Why a request can't be stored, or null: a known policy, at least one day, each day's
        /// hours above 0 and at most 24, a partial day's end after its start, no date twice.
        /// </summary>
        public static string Check(RequestBody body, TimeOffBenefit benefit)
        {
            if (benefit == null)
            {
                return "Unknown time off policy.";
            }
            if (body.Days == null || body.Days.Count == 0)
            {
                return "Choose at least one day.";
            }
            if (body.Days.Any(d => d.TotalHours <= 0 || d.TotalHours > 24))
            {
                return "Hours for each day must be more than 0 and at most 24.";
            }
            if (body.Days.Any(d => d.StartTime.HasValue && d.EndTime.HasValue && d.EndTime <= d.StartTime))
            {
                return "The end time must be after the start time.";
            }
            if (body.Days.GroupBy(d => d.Date.Date).Any(g => g.Count() > 1))
            {
                return "Each day can be requested once.";
            }
            return null;
        }

        public List<BalanceReply> Balances(TimeOffEmployee employee)
        {
            return employee.Benefits.Select(b => Balance(employee, b)).ToList();
        }

        /// <summary>
        /// Accrued up to today, less approved and pending hours; used is the approved hours.
        /// </summary>
        public static BalanceReply Balance(TimeOffEmployee employee, TimeOffBenefit benefit)
        {
            var accrued = benefit.Accruals.Where(a => a.DaysAgo >= 0).Sum(a => a.Hours);
            var requests = employee.Requests.Where(r => r.BenefitId == benefit.BenefitId);
            var used = requests.Where(r => r.Status == "Approved").Sum(r => r.TotalHours);
            var pending = requests.Where(r => r.Status == "Pending").Sum(r => r.TotalHours);
            return new BalanceReply
            {
                BenefitId = benefit.BenefitId,
                BenefitCode = benefit.BenefitCode,
                BenefitDescription = benefit.BenefitDescription,
                AvailableBalance = accrued - used - pending,
                UsedHours = used,
            };
        }

        public SummaryReply Summary(TimeOffEmployee employee, TimeOffRecord record)
        {
            var benefit = employee.Benefits.FirstOrDefault(b => b.BenefitId == record.BenefitId);
            var whole = (int)Math.Floor(record.TotalHours);
            return new SummaryReply
            {
                TimeOffRequestId = record.Id,
                BenefitId = record.BenefitId,
                BenefitCode = benefit?.BenefitCode,
                StatusCode = record.Status,
                StatusFormatted = record.Status,
                CreateDate = record.Created,
                StatusUpdateTime = record.StatusUpdateDate,
                FromDate = record.FromDate,
                ToDate = record.ToDate,
                TotalHours = record.TotalHours,
                HoursFormatted = whole + ":" + ((int)Math.Round((record.TotalHours - whole) * 60)).ToString("00"),
                DateRangeFormatted = record.FromDate.ToString("MMM dd") + (record.ToDate != record.FromDate ? " - " + record.ToDate.ToString("MMM dd") : ""),
            };
        }

        /// <summary>
        /// The request with its days, comments, the balance before it, and how many colleagues at
        /// the client are off on each of its days.
        /// </summary>
        public TimeOffDetailsReply Details(Store store, TimeOffEmployee employee, TimeOffRecord record, bool hasSchedule)
        {
            var benefit = employee.Benefits.FirstOrDefault(b => b.BenefitId == record.BenefitId);
            var user = store.FindUserByEmployee(employee.ClientId, employee.EmployeeUid);
            var available = benefit == null ? 0 : Balance(employee, benefit).AvailableBalance + (record.Active ? record.TotalHours : 0);
            var whole = (int)Math.Floor(record.TotalHours);
            return new TimeOffDetailsReply
            {
                TimeOffRequestId = record.Id,
                EmployeeName = user == null ? null : user.FirstName + " " + user.LastName,
                BenefitId = record.BenefitId,
                BenefitCode = benefit?.BenefitCode,
                Status = record.Status,
                StatusUpdateDate = record.StatusUpdateDate,
                TotalHours = whole,
                TotalMinutes = (int)Math.Round((record.TotalHours - whole) * 60),
                AvailableHours = available,
                Days = record.Days.Select(d => new DayReply { Date = d.Date.Date, StartTime = d.StartTime, EndTime = d.EndTime, Hours = d.Hours, Minutes = d.Minutes, IsPartial = d.IsPartial ?? false }).ToList(),
                Comments = record.Comments.ToList(),
                CommentChain = record.Comments.ToList(),
                Overlaps = record.Days.Select(d => new OverlapReply
                {
                    Date = d.Date.Date,
                    Count = Employees.Count(e => e != employee && e.ClientId == employee.ClientId && e.Requests.Any(r => r.Active && r.Days.Any(o => o.Date.Date == d.Date.Date))),
                }).ToList(),
                Schedules = hasSchedule ? Schedule(employee, record.FromDate, record.ToDate) : null,
                IsScheduleClashing = record.Days.Any(d => d.IsPartial == true && Shifts(employee, d.Date.Date).Any(s => d.StartTime < s.End && d.EndTime > s.Start)),
            };
        }

        /// <summary>
        /// The employee's shifts on a date, from the weekly pattern.
        /// </summary>
        public static List<(DateTime Start, DateTime End)> Shifts(TimeOffEmployee employee, DateTime date)
        {
            return employee.Shifts
                .Where(s => s.Days.Contains(date.DayOfWeek.ToString()))
                .Select(s => (date.Add(TimeSpan.Parse(s.Start)), date.Add(TimeSpan.Parse(s.End))))
                .ToList();
        }

        public List<ScheduleReply> Schedule(TimeOffEmployee employee, DateTime from, DateTime to)
        {
            var days = new List<ScheduleReply>();
            for (var date = from.Date; date <= to.Date; date = date.AddDays(1))
            {
                var shifts = Shifts(employee, date);
                if (shifts.Count > 0)
                {
                    days.Add(new ScheduleReply
                    {
                        Date = date,
                        Shifts = shifts.Select(s => new ShiftReply
                        {
                            StartTime = s.Start.ToString("s"),
                            EndTime = s.End.ToString("s"),
                            Label = "Shift",
                            TotalWorkHoursConverted = (decimal)(s.End - s.Start).TotalHours,
                            TotalWorkHours = (s.End - s.Start).TotalHours + " hours",
                        }).ToList(),
                    });
                }
            }
            return days;
        }

        /// <summary>
        /// Shifts and paydays (the check dates, for an employee with pay stubs) from the first of
        /// last month to the end of next month, and each day of the pending and approved requests
        /// within a year either side of today (as far as the app's calendar moves).
        /// </summary>
        public List<CalendarReply> Calendar(TimeOffEmployee employee, DateTime today, SeedPayEmployee pay = null)
        {
            var from = new DateTime(today.Year, today.Month, 1).AddMonths(-1);
            var to = from.AddMonths(3).AddDays(-1);
            var events = new List<CalendarReply>();
            foreach (var day in Schedule(employee, from, to))
            {
                events.AddRange(day.Shifts.Select(s => new CalendarReply
                {
                    EventType = "Shift",
                    CalendarDate = day.Date,
                    StartTime = DateTime.Parse(s.StartTime),
                    EndTime = DateTime.Parse(s.EndTime),
                    TotalWorkHours = s.TotalWorkHoursConverted,
                }));
            }
            if (employee.Shifts.Count > 0)
            {
                // An employee with pay stubs is paid on their check dates.
                var every = pay?.PeriodDays ?? _seed.PaydayEveryDays;
                var payday = pay != null ? PayArea.NewestCheckDate(pay, today) : _seed.FirstPayday;
                while (payday > from)
                {
                    payday = payday.AddDays(-every);
                }
                while (payday < from)
                {
                    payday = payday.AddDays(every);
                }
                for (; payday <= to; payday = payday.AddDays(every))
                {
                    events.Add(new CalendarReply { EventType = "Payday", CalendarDate = payday, StartTime = payday, EndTime = payday, EventDescription = "Payday" });
                }
            }
            foreach (var record in employee.Requests.Where(r => r.Active))
            {
                var benefit = employee.Benefits.FirstOrDefault(b => b.BenefitId == record.BenefitId);
                events.AddRange(record.Days.Where(d => d.Date.Date >= today.AddYears(-1) && d.Date.Date <= today.AddYears(1)).Select(d => new CalendarReply
                {
                    EventId = Guid.Parse(record.Id),
                    EventType = "TimeOffRequest",
                    EventDescription = benefit?.BenefitDescription,
                    CalendarDate = d.Date.Date,
                    StartTime = d.StartTime ?? d.Date.Date,
                    EndTime = d.EndTime ?? d.Date.Date,
                    TimeOffStatusCode = record.Status,
                    TimeOffTotalHours = d.TotalHours,
                }));
            }
            return events.OrderBy(e => e.CalendarDate).ThenBy(e => e.StartTime).ToList();
        }
    }

    public class TimeOffSeed
    {
        public Dictionary<string, Dictionary<string, bool>> AccessProfiles { get; set; } = new Dictionary<string, Dictionary<string, bool>>();
        public List<SeedUser> Users { get; set; } = new List<SeedUser>();
        public DateTime FirstPayday { get; set; }
        public int PaydayEveryDays { get; set; } = 14;
        public List<TimeOffEmployee> Employees { get; set; } = new List<TimeOffEmployee>();
    }

    public class TimeOffEmployee
    {
        public int ClientId { get; set; }
        public long EmployeeUid { get; set; }
        public List<TimeOffBenefit> Benefits { get; set; } = new List<TimeOffBenefit>();
        public List<ShiftPattern> Shifts { get; set; } = new List<ShiftPattern>();

        [JsonPropertyName("requests")]
        public List<SeedRequest> SeedRequests { get; set; } = new List<SeedRequest>();

        [JsonIgnore]
        public List<TimeOffRecord> Requests { get; set; } = new List<TimeOffRecord>();
    }

    public class TimeOffBenefit
    {
        public string BenefitId { get; set; }
        public string BenefitCode { get; set; }
        public string BenefitDescription { get; set; }
        public List<Accrual> Accruals { get; set; } = new List<Accrual>();
    }

    /// <summary>
    /// Hours credited DaysAgo days before today (negative: still to come, not counted).
    /// </summary>
    public class Accrual
    {
        public int DaysAgo { get; set; }
        public decimal Hours { get; set; }
    }

    public class ShiftPattern
    {
        public List<string> Days { get; set; } = new List<string>();
        public string Start { get; set; }
        public string End { get; set; }
    }

    public class SeedRequest
    {
        public string BenefitId { get; set; }
        public int StartInDays { get; set; }
        public int Days { get; set; } = 1;
        public decimal HoursPerDay { get; set; }
        public string Status { get; set; }
        public string Comment { get; set; }
    }

    /// <summary>
    /// A stored request.
    /// </summary>
    public class TimeOffRecord
    {
        public string Id { get; set; }
        public string BenefitId { get; set; }
        public string Status { get; set; }
        public DateTime Created { get; set; }
        public DateTime? StatusUpdateDate { get; set; }
        public List<DayBody> Days { get; set; } = new List<DayBody>();
        public List<CommentReply> Comments { get; set; } = new List<CommentReply>();

        public bool Active => Status == "Pending" || Status == "Approved";
        public DateTime FromDate => Days.Min(d => d.Date).Date;
        public DateTime ToDate => Days.Max(d => d.Date).Date;
        public decimal TotalHours => Days.Sum(d => d.TotalHours);
    }

    /// <summary>
    /// The app's NewTimeOffRequest, NewTimeOffRequestV1 and UpdatedTimeOffRequest bodies.
    /// </summary>
    public class RequestBody
    {
        public int ClientId { get; set; }
        public long EmployeeId { get; set; }
        public string BenefitCode { get; set; }
        public string BenefitId { get; set; }
        public List<DayBody> Days { get; set; } = new List<DayBody>();
        public string Comment { get; set; }
        public Guid? TimeOffRequestId { get; set; }
        public string Status { get; set; }
    }

    public class DayBody
    {
        public DateTime Date { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public decimal Hours { get; set; }
        public int Minutes { get; set; }
        public bool? IsPartial { get; set; }

        public decimal TotalHours => Hours + Minutes / 60m;
    }

    /// <summary>
    /// The app's UpdateTimeOffRequestModel (C# names).
    /// </summary>
    public class StatusChange
    {
        public Guid TimeOffRequestId { get; set; }
        public string Status { get; set; }
        public string Comment { get; set; }
    }

    public class BalancesReply
    {
        [JsonPropertyName("balances")]
        public List<BalanceReply> Balances { get; set; }
    }

    public class BalanceReply
    {
        [JsonPropertyName("benefitId")]
        public string BenefitId { get; set; }
        [JsonPropertyName("benefitCode")]
        public string BenefitCode { get; set; }
        [JsonPropertyName("benefitDescription")]
        public string BenefitDescription { get; set; }
        [JsonPropertyName("availableBalance")]
        public decimal AvailableBalance { get; set; }
        [JsonPropertyName("usedHours")]
        public decimal UsedHours { get; set; }
    }

    /// <summary>
    /// The app's TimeOffRequestsModel (PascalCase names).
    /// </summary>
    public class SummaryReply
    {
        public string TimeOffRequestId { get; set; }
        public string BenefitCode { get; set; }
        public string BenefitId { get; set; }
        public string StatusCode { get; set; }
        public string StatusFormatted { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime? StatusUpdateTime { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public decimal TotalHours { get; set; }
        public string HoursFormatted { get; set; }
        public string DateRangeFormatted { get; set; }
    }

    public class TimeOffDetailsReply
    {
        [JsonPropertyName("timeOffRequestId")]
        public string TimeOffRequestId { get; set; }
        [JsonPropertyName("employeeName")]
        public string EmployeeName { get; set; }
        [JsonPropertyName("benefitCode")]
        public string BenefitCode { get; set; }
        [JsonPropertyName("benefitId")]
        public string BenefitId { get; set; }
        [JsonPropertyName("status")]
        public string Status { get; set; }
        [JsonPropertyName("statusUpdateDate")]
        public DateTime? StatusUpdateDate { get; set; }
        [JsonPropertyName("totalHours")]
        public decimal TotalHours { get; set; }
        [JsonPropertyName("totalMinutes")]
        public int TotalMinutes { get; set; }
        [JsonPropertyName("availableHours")]
        public decimal AvailableHours { get; set; }
        [JsonPropertyName("isScheduleClashing")]
        public bool IsScheduleClashing { get; set; }
        [JsonPropertyName("days")]
        public List<DayReply> Days { get; set; }
        [JsonPropertyName("comments")]
        public List<CommentReply> Comments { get; set; }
        [JsonPropertyName("commentChain")]
        public List<CommentReply> CommentChain { get; set; }
        [JsonPropertyName("overlaps")]
        public List<OverlapReply> Overlaps { get; set; }
        [JsonPropertyName("schedules")]
        public List<ScheduleReply> Schedules { get; set; }
    }

    public class DayReply
    {
        [JsonPropertyName("date")]
        public DateTime Date { get; set; }
        [JsonPropertyName("startTime")]
        public DateTime? StartTime { get; set; }
        [JsonPropertyName("endTime")]
        public DateTime? EndTime { get; set; }
        [JsonPropertyName("hours")]
        public decimal Hours { get; set; }
        [JsonPropertyName("minutes")]
        public int Minutes { get; set; }
        [JsonPropertyName("isPartial")]
        public bool? IsPartial { get; set; }
    }

    public class CommentReply
    {
        [JsonPropertyName("comment")]
        public string Comment { get; set; }
        [JsonPropertyName("source")]
        public string Source { get; set; }
        [JsonPropertyName("timeStamp")]
        public DateTime TimeStamp { get; set; }
    }

    public class OverlapReply
    {
        [JsonPropertyName("date")]
        public DateTime Date { get; set; }
        [JsonPropertyName("count")]
        public int Count { get; set; }
    }

    public class ScheduleReply
    {
        [JsonPropertyName("date")]
        public DateTime Date { get; set; }
        [JsonPropertyName("shifts")]
        public List<ShiftReply> Shifts { get; set; }
    }

    public class ShiftReply
    {
        [JsonPropertyName("startTime")]
        public string StartTime { get; set; }
        [JsonPropertyName("endTime")]
        public string EndTime { get; set; }
        [JsonPropertyName("label")]
        public string Label { get; set; }
        [JsonPropertyName("totalWorkHoursConverted")]
        public decimal TotalWorkHoursConverted { get; set; }
        [JsonPropertyName("totalWorkHours")]
        public string TotalWorkHours { get; set; }
    }

    public class CalendarReply
    {
        [JsonPropertyName("eventId")]
        public Guid? EventId { get; set; }
        [JsonPropertyName("eventType")]
        public string EventType { get; set; }
        [JsonPropertyName("eventDescription")]
        public string EventDescription { get; set; }
        [JsonPropertyName("calendarDate")]
        public DateTime CalendarDate { get; set; }
        [JsonPropertyName("startTime")]
        public DateTime StartTime { get; set; }
        [JsonPropertyName("endTime")]
        public DateTime EndTime { get; set; }
        [JsonPropertyName("timeOffStatusCode")]
        public string TimeOffStatusCode { get; set; }
        [JsonPropertyName("timeOffTotalHours")]
        public decimal TimeOffTotalHours { get; set; }
        [JsonPropertyName("totalWorkHours")]
        public decimal TotalWorkHours { get; set; }
    }
}
