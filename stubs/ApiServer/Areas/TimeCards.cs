// Stand-in for the app's punch and time card services (mobiletimepunchservice, mobiletimeservice employee time cards).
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
    /// The server's clock; punches are stored per employee and paired into worked hours; time
    /// cards, summaries and exceptions are computed from the stored punches; approvals mark a pay
    /// period approved; missed-punch requests wait for the manager.
    /// </summary>
    public static class TimeCardsArea
    {
        const string PunchBase = "/mobiletimepunchservice/api/v1";
        const string TimeBase = "/mobiletimeservice/api/v2/time";

        public static void MapTimeCards(this WebApplication app, Store store)
        {
            store.LoadTimeCards(Path.Combine(AppContext.BaseDirectory, "seed.timecards.json"));

            app.MapGet(PunchBase + "/time/clients/{clientId}/employees/{employeeId}/serverTime", (HttpRequest request, int clientId, long employeeId) =>
            {
                if (!Allowed(store, request, clientId, employeeId))
                {
                    return Requests.Unauthorized();
                }
                var now = DateTime.Now;
                return Results.Json(new Dictionary<string, object>
                {
                    ["employeeUid"] = employeeId,
                    ["clientId"] = clientId,
                    ["time"] = now.ToString("yyyy-MM-ddTHH:mm:ss"),
                    ["timeZone"] = store.TimeCards.TimeZone,
                    ["observeDaylightSaving"] = TimeZoneInfo.Local.IsDaylightSavingTime(now),
                }, Store.Json);
            });

            app.MapGet(PunchBase + "/time/clients/{clientId}/employees/{employeeId}/punches", (HttpRequest request, int clientId, long employeeId) =>
            {
                if (!Allowed(store, request, clientId, employeeId))
                {
                    return Requests.Unauthorized();
                }
                lock (store.Sync)
                {
                    var recent = store.PunchesOf(clientId, employeeId)
                        .OrderByDescending(p => p.Time)
                        .Take(store.TimeCards.RecentPunchCount)
                        .Select(p => PunchReply(p, employeeId))
                        .ToList();
                    return Results.Json(recent, Store.Json);
                }
            });

            app.MapPost(PunchBase + "/time/submitpunch", async (HttpRequest request) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                var fields = await Requests.ReadFieldsAsync(request);
                var clientId = session.ClientId;
                var employeeUid = session.EmployeeUid;
                var settings = store.TimeCards;
                var now = DateTime.Now;

                var punch = new PunchRecord
                {
                    PunchId = Guid.NewGuid(),
                    Activity = string.IsNullOrEmpty(fields.Field("activity")) ? "Work" : fields.Field("activity"),
                    Source = fields.Field("source"),
                    Note = fields.Field("note"),
                    DepartmentId = long.TryParse(fields.Field("departmentId"), out var department) ? department : (long?)null,
                    IsTransfer = fields.Field("isTransfer") == "true",
                    Latitude = ParseDouble(fields.Field("latitude")),
                    Longitude = ParseDouble(fields.Field("longitude")),
                    Accuracy = ParseDouble(fields.Field("accuracy")),
                    LaborItemIds = LaborItemIds(fields.Field("laborAssociations")),
                    Submitted = now,
                };

                if (punch.Source == "MissedPunch")
                {
                    if (!DateTime.TryParse(fields.Field("dateTime"), CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out var time))
                    {
                        return ErrorReply("The punch time is not valid.");
                    }
                    punch.Time = time;
                    lock (store.Sync)
                    {
                        var refusal = PunchRules.RefuseMissedPunch(punch, now, store.PunchesOf(clientId, employeeUid), store.IsApproved(clientId, employeeUid, settings.PeriodOf(time.Date).Start));
                        if (refusal != null)
                        {
                            return ErrorReply(refusal);
                        }
                        punch.Status = "Pending";
                        store.MissedPunchRequests.Add(new MissedPunchRequest { ClientId = clientId, EmployeeUid = employeeUid, Punch = punch });
                    }
                    return Results.Json(new Dictionary<string, object> { ["employeeId"] = fields.Field("employeeId"), ["status"] = "Pending" }, Store.Json);
                }

                punch.Time = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
                AttestationSurveyReply survey = null;
                lock (store.Sync)
                {
                    var punches = store.PunchesOf(clientId, employeeUid);
                    punch.Status = PunchRules.ResolveStatus(fields.Field("status"), punch, punches, settings.MaxShiftHours);
                    punches.Add(punch);
                    if (punch.Status == "Out" && settings.Attestation.EmployeeUids.Contains(employeeUid))
                    {
                        survey = store.NewSurvey(clientId, employeeUid, punch);
                    }
                }

                var reply = new Dictionary<string, object> { ["employeeId"] = fields.Field("employeeId"), ["status"] = punch.Status };
                if (survey != null)
                {
                    reply["attestationResponse"] = new Dictionary<string, object> { ["HasShown"] = true, ["AttestationSurvey"] = survey };
                }
                return Results.Json(reply, Store.Json);
            });

            app.MapPost(PunchBase + "/time/submitAttestation", async (HttpRequest request) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                var posted = await JsonSerializer.DeserializeAsync<AttestationSurveyReply>(request.Body, Store.Json);
                lock (store.Sync)
                {
                    var survey = store.Surveys.FirstOrDefault(s => s.AttestationSurveyId == posted?.AttestationSurveyId && s.EmployeeId == session.EmployeeUid);
                    // Every question of the survey sent out must come back answered.
                    if (survey == null || survey.Responses.Any(q => posted.Responses?.FirstOrDefault(r => r.AttestationResponseId == q.AttestationResponseId)?.Answer == null))
                    {
                        return Results.Json(false, Store.Json);
                    }
                    foreach (var question in survey.Responses)
                    {
                        question.Answer = posted.Responses.First(r => r.AttestationResponseId == question.AttestationResponseId).Answer;
                    }
                    survey.HasSurveyed = true;
                }
                return Results.Json(true, Store.Json);
            });

            app.MapGet(PunchBase + "/laborcodes/clients/{clientId}/employees/{employeeUid}/laborcategoriesanddepartments", (HttpRequest request, int clientId, long employeeUid) =>
            {
                if (!Allowed(store, request, clientId, employeeUid))
                {
                    return Requests.Unauthorized();
                }
                var settings = store.TimeCards;
                return Results.Json(new Dictionary<string, object>
                {
                    ["LaborCategories"] = settings.LaborCategories.Select(c => new Dictionary<string, object>
                    {
                        ["Id"] = c.Id,
                        ["Category"] = new Dictionary<string, object> { ["Id"] = c.Id, ["ClientId"] = clientId, ["Name"] = c.Name },
                        ["CategoryItems"] = c.Items.Select(i => new Dictionary<string, object>
                        {
                            ["ClientId"] = clientId, ["LaborCategoryId"] = c.Id, ["LaborCategoryItemId"] = i.Id,
                            ["LaborCode"] = i.Code, ["LaborCodeName"] = i.Name, ["CategoryName"] = c.Name,
                        }).ToList(),
                        ["DefaultLaborCategoryItemId"] = c.DefaultItemId,
                    }).ToList(),
                    ["Departments"] = settings.Departments.Select(d => new Dictionary<string, object>
                    {
                        ["Uid"] = d.Uid, ["Code"] = d.Code, ["Description"] = d.Description, ["ClientId"] = clientId,
                        ["CodeAndDescription"] = d.Code + " - " + d.Description,
                    }).ToList(),
                }, Store.Json);
            });

            app.MapGet(TimeBase + "/clients/{clientId}/employees/{employeeId}/timecardsummary", (HttpRequest request, int clientId, long employeeId) =>
            {
                if (!Allowed(store, request, clientId, employeeId))
                {
                    return Requests.Unauthorized();
                }
                var settings = store.TimeCards;
                var today = DateTime.Now.Date;
                var week = settings.WeekOf(today);
                var current = settings.PeriodOf(today);
                var previous = settings.PeriodOf(current.Start.AddDays(-1));
                lock (store.Sync)
                {
                    var card = PunchRules.Card(store.PunchesOf(clientId, employeeId), DateTime.Now, settings.MaxShiftHours);
                    return Results.Json(new Dictionary<string, object>
                    {
                        ["periods"] = new[] { (2, week), (3, current), (4, previous) }.Select(p => SummaryPeriod(p.Item1, p.Item2, card)).ToList(),
                    }, Store.Json);
                }
            });

            app.MapGet(TimeBase + "/clients/{clientId}/employees/{employeeId}/payperiodtimecard", (HttpRequest request, int clientId, long employeeId) =>
            {
                if (!Allowed(store, request, clientId, employeeId))
                {
                    return Requests.Unauthorized();
                }
                var settings = store.TimeCards;
                var current = settings.PeriodOf(DateTime.Now.Date);
                var period = request.Query("payPeriod") == "Previous" ? settings.PeriodOf(current.Start.AddDays(-1)) : current;
                lock (store.Sync)
                {
                    var card = PunchRules.Card(store.PunchesOf(clientId, employeeId), DateTime.Now, settings.MaxShiftHours);
                    var days = Enumerable.Range(0, (period.End - period.Start).Days + 1).Select(i => period.Start.AddDays(i)).ToList();
                    var total = card.HoursBetween(period.Start, period.End);
                    var employee = store.TimeOff.Find(clientId, employeeId);
                    var nonCritical = PunchRules.ScheduleExceptions(card, d => TimeOffBook.Shifts(employee, d));
                    return Results.Json(new Dictionary<string, object>
                    {
                        ["PeriodStartDate"] = Date(period.Start),
                        ["PeriodEndDate"] = Date(period.End),
                        ["Days"] = days.Select(d => new Dictionary<string, object>
                        {
                            ["Date"] = Date(d),
                            ["WorkedHours"] = card.HoursBetween(d, d),
                            ["ScheduledHours"] = ScheduledHours(employee, d),
                            ["CriticalExceptions"] = card.ExceptionsBetween(d, d).Count,
                            ["NonCriticalExceptions"] = nonCritical.Count(x => x.Date == d),
                            ["HasCriticalException"] = card.ExceptionsBetween(d, d).Count > 0,
                            ["HasException"] = card.ExceptionsBetween(d, d).Count > 0,
                        }).ToList(),
                        ["TotalScheduledHours"] = days.Sum(d => ScheduledHours(employee, d)),
                        ["TotalWorkedHours"] = total,
                        ["TotalHoursByEarningCode"] = total > 0
                            ? new[] { new Dictionary<string, object> { ["Amount"] = total, ["EarningCode"] = PunchRules.RegularCode, ["EarningDescription"] = PunchRules.RegularDescription } }
                            : new Dictionary<string, object>[0],
                        ["HoursWorkedLastUpdateTime"] = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"),
                    }, Store.Json);
                }
            });

            app.MapGet(TimeBase + "/clients/{clientId}/employees/{employeeId}/dailytimecarddetail", (HttpRequest request, int clientId, long employeeId) =>
            {
                if (!Allowed(store, request, clientId, employeeId))
                {
                    return Requests.Unauthorized();
                }
                if (!DateTime.TryParse(request.Query("timeCardDate"), CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out var date))
                {
                    return Requests.Message(400, "The time card date is not valid.");
                }
                date = date.Date;
                var settings = store.TimeCards;
                lock (store.Sync)
                {
                    var card = PunchRules.Card(store.PunchesOf(clientId, employeeId), DateTime.Now, settings.MaxShiftHours);
                    var pairs = card.Pairs.Where(p => p.Date == date).ToList();
                    var punches = pairs.SelectMany(p => new[] { p.In, p.Out }).Where(p => p != null).OrderBy(p => p.Time);
                    var employee = store.TimeOff.Find(clientId, employeeId);
                    var shifts = TimeOffBook.Shifts(employee, date);
                    return Results.Json(new Dictionary<string, object>
                    {
                        ["Date"] = Date(date),
                        ["DateFormatted"] = date.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture),
                        ["DayOfWeek"] = date.DayOfWeek.ToString(),
                        ["ScheduledHoursFormatted"] = ScheduledHours(employee, date).ToString("0.00", CultureInfo.InvariantCulture),
                        ["ScheduleStart"] = shifts.Count == 0 ? null : shifts.Min(s => s.Start).ToString("yyyy-MM-ddTHH:mm:ss"),
                        ["ScheduleEnd"] = shifts.Count == 0 ? null : shifts.Max(s => s.End).ToString("yyyy-MM-ddTHH:mm:ss"),
                        ["PunchPairHoursFormatted"] = card.HoursBetween(date, date).ToString("0.00", CultureInfo.InvariantCulture),
                        ["Punches"] = punches.Select(p => new Dictionary<string, object>
                        {
                            ["PunchActivity"] = p.Activity,
                            ["PunchType"] = p.Status,
                            ["PunchTime"] = p.Time.ToString("yyyy-MM-ddTHH:mm:ss"),
                        }).ToList(),
                        ["NonPunchHours"] = store.HoursOf(clientId, employeeId).Where(h => h.Date == date)
                            .Select(h => Earning(ManagerArea.EarningName(store, h.EarningCodeUid), h.Total)).ToList(),
                        ["OtherPay"] = settings.OtherPayOf(clientId, employeeId, date).Select(p => Earning(p.Description, p.Amount)).ToList(),
                        ["HourGroups"] = pairs.Where(p => p.Hours > 0)
                            .GroupBy(p => settings.DepartmentName(p.In.DepartmentId))
                            .Select(g => new Dictionary<string, object>
                            {
                                ["DepartmentName"] = g.Key,
                                ["LaborCodes"] = g.GroupBy(p => settings.LaborCodeNames(p.In.LaborItemIds)).Select(l => new Dictionary<string, object>
                                {
                                    ["LaborCodes"] = l.Key,
                                    ["Earnings"] = new[] { new Dictionary<string, object> { ["EarningCodeName"] = PunchRules.RegularDescription, ["AmountFormatted"] = l.Sum(p => p.Hours).ToString("0.00", CultureInfo.InvariantCulture) } },
                                }).ToList(),
                            }).ToList(),
                    }, Store.Json);
                }
            });

            app.MapGet(TimeBase + "/clients/{clientId}/employees/{employeeId}/timecardapprovalsummary", (HttpRequest request, int clientId, long employeeId) =>
            {
                if (!Allowed(store, request, clientId, employeeId))
                {
                    return Requests.Unauthorized();
                }
                var settings = store.TimeCards;
                var now = DateTime.Now;
                var current = settings.PeriodOf(now.Date);
                var previous = settings.PeriodOf(current.Start.AddDays(-1));
                lock (store.Sync)
                {
                    var card = PunchRules.Card(store.PunchesOf(clientId, employeeId), now, settings.MaxShiftHours);
                    return Results.Json(new Dictionary<string, object>
                    {
                        ["ShowApproveTimeCard"] = !settings.ApprovalExemptEmployeeUids.Contains(employeeId),
                        ["CurrentTimeCardNeedsApproval"] = PunchRules.NeedsApproval(current, now.Date, store.ApprovalOf(clientId, employeeId, current.Start) != null),
                        ["PreviousTimeCardNeedsApproval"] = PunchRules.NeedsApproval(previous, now.Date, store.ApprovalOf(clientId, employeeId, previous.Start) != null),
                        ["CurrentTimeCardHasExceptions"] = card.ExceptionsBetween(current.Start, current.End).Count > 0,
                        ["PreviousTimeCardHasExceptions"] = card.ExceptionsBetween(previous.Start, previous.End).Count > 0,
                        ["CurrenTimeCardApprovals"] = ApprovalList(store.ApprovalOf(clientId, employeeId, current.Start)),
                        ["PreviousTimeCardApprovals"] = ApprovalList(store.ApprovalOf(clientId, employeeId, previous.Start)),
                        ["ApprovalCheckboxVerbiage"] = settings.ApprovalVerbiage,
                    }, Store.Json);
                }
            });

            app.MapPost(TimeBase + "/timecardapproval", async (HttpRequest request) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                var fields = await Requests.ReadFieldsAsync(request);
                if (fields.Field("EmployeeUid") != session.EmployeeUid.ToString(CultureInfo.InvariantCulture))
                {
                    return ManagerArea.ApproveTimeCard(store, session, fields);
                }
                if (fields.IntField("ClientId") != session.ClientId || fields.Field("EmployeeUid") != session.EmployeeUid.ToString(CultureInfo.InvariantCulture)
                    || !DateTime.TryParse(fields.Field("StartDate"), CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out var start))
                {
                    return Requests.Message(400, "The time card to approve is not valid.");
                }
                var settings = store.TimeCards;
                var now = DateTime.Now;
                var period = settings.PeriodOf(start.Date);
                lock (store.Sync)
                {
                    var card = PunchRules.Card(store.PunchesOf(session.ClientId, session.EmployeeUid), now, settings.MaxShiftHours);
                    if (period.Start != start.Date || !PunchRules.NeedsApproval(period, now.Date, store.ApprovalOf(session.ClientId, session.EmployeeUid, period.Start) != null)
                        || card.ExceptionsBetween(period.Start, period.End).Count > 0)
                    {
                        return Requests.Message(409, "This time card can't be approved.");
                    }
                    var approval = new TimeCardApproval
                    {
                        ClientId = session.ClientId,
                        EmployeeUid = session.EmployeeUid,
                        PeriodStart = period.Start,
                        UserName = session.User.FirstName + " " + session.User.LastName,
                        DateApproved = now,
                    };
                    store.TimeCardApprovals.Add(approval);
                    return Results.Json(ApprovalReply(approval), Store.Json);
                }
            });
        }

        static bool Allowed(Store store, HttpRequest request, int clientId, long employeeId)
        {
            var session = store.FindSession(request);
            return session != null && session.ClientId == clientId && (session.EmployeeUid == employeeId || store.Manages(session, employeeId));
        }

        static IResult ErrorReply(string message)
        {
            return Results.Json(new Dictionary<string, string> { ["Message"] = "The request is invalid.", ["ExceptionMessage"] = message }, Store.Json, statusCode: 400);
        }

        static Dictionary<string, object> PunchReply(PunchRecord punch, long employeeId)
        {
            return new Dictionary<string, object>
            {
                ["employeeId"] = employeeId.ToString(CultureInfo.InvariantCulture),
                ["dateTime"] = punch.Time.ToString("yyyy-MM-ddTHH:mm:ss"),
                ["note"] = punch.Note,
                ["source"] = punch.Source,
                ["activity"] = punch.Activity,
                ["status"] = punch.Status,
                ["departmentId"] = punch.DepartmentId,
                ["isTransfer"] = punch.IsTransfer,
            };
        }

        static Dictionary<string, object> SummaryPeriod(int type, Period period, TimeCard card)
        {
            var total = card.HoursBetween(period.Start, period.End);
            var hours = new List<Dictionary<string, object>>();
            if (total > 0)
            {
                hours.Add(new Dictionary<string, object> { ["type"] = 2, ["amount"] = total, ["earningCode"] = PunchRules.RegularCode, ["earningDescription"] = PunchRules.RegularDescription });
            }
            hours.Add(new Dictionary<string, object> { ["type"] = 3, ["amount"] = total, ["name"] = "Total" });
            return new Dictionary<string, object>
            {
                ["type"] = type,
                ["start"] = Date(period.Start),
                ["end"] = Date(period.End),
                ["criticalExceptionCount"] = card.ExceptionsBetween(period.Start, period.End).Count,
                ["hours"] = hours,
            };
        }

        static decimal ScheduledHours(TimeOffEmployee employee, DateTime date)
        {
            return TimeOffBook.Shifts(employee, date).Sum(s => (decimal)(s.End - s.Start).TotalHours);
        }

        static Dictionary<string, object> Earning(string name, decimal amount)
        {
            return new Dictionary<string, object> { ["EarningCodeName"] = name, ["AmountFormatted"] = amount.ToString("0.00", CultureInfo.InvariantCulture) };
        }

        static List<Dictionary<string, object>> ApprovalList(TimeCardApproval approval)
        {
            return approval == null ? new List<Dictionary<string, object>>() : new List<Dictionary<string, object>> { ApprovalReply(approval) };
        }

        static Dictionary<string, object> ApprovalReply(TimeCardApproval approval)
        {
            return new Dictionary<string, object>
            {
                ["UserName"] = approval.UserName,
                ["DateApproved"] = approval.DateApproved.ToString("yyyy-MM-ddTHH:mm:ss"),
                ["DateApprovedString"] = approval.DateApproved.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture),
            };
        }

        static string Date(DateTime date)
        {
            return date.ToString("yyyy-MM-ddT00:00:00");
        }

        static double? ParseDouble(string text)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : (double?)null;
        }

        static List<string> LaborItemIds(string json)
        {
            if (string.IsNullOrEmpty(json) || json == "null")
            {
                return new List<string>();
            }
            using var document = JsonDocument.Parse(json);
            return document.RootElement.EnumerateArray()
                .Select(a => a.TryGetProperty("laborCategoryItemId", out var id) ? id.GetString() : null)
                .Where(id => id != null)
                .ToList();
        }
    }

    /// <summary>
    /// The rules the time cards rest on: which way an automatic punch goes, how punches pair into
    /// worked hours, which pairs are exceptions, when a period can be approved and which missed
    /// punches are refused.
    /// </summary>
    public static class PunchRules
    {
        public const string RegularCode = "REG";
        public const string RegularDescription = "Regular";
        public const string MissingOut = "Missing out punch";
        public const string MissingIn = "Missing in punch";
        public const string LateIn = "Late in punch";
        public const string EarlyOut = "Early out punch";

        /// <summary>
        /// "In" and "Out" stay as sent. "Auto" (or nothing) is an out punch when the employee's
        /// last punch is an in punch within a shift's length, else an in punch; a transfer always
        /// starts a new pair.
        /// </summary>
        public static string ResolveStatus(string sent, PunchRecord punch, IEnumerable<PunchRecord> earlier, double maxShiftHours)
        {
            if (sent == "In" || sent == "Out")
            {
                return sent;
            }
            if (punch.IsTransfer)
            {
                return "In";
            }
            var last = earlier.Where(p => p.Time <= punch.Time).OrderBy(p => p.Time).LastOrDefault();
            return last != null && last.Status == "In" && (punch.Time - last.Time).TotalHours <= maxShiftHours ? "Out" : "In";
        }

        /// <summary>
        /// Worked hours between an in and an out punch, to the hundredth of an hour.
        /// </summary>
        public static decimal Hours(DateTime inTime, DateTime outTime)
        {
            return Math.Round((decimal)(outTime - inTime).TotalMinutes / 60m, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Pairs the punches in time order: an in punch opens a pair, the next out punch within a
        /// shift's length closes it. A transfer closes the open pair and opens the next. An out
        /// punch with nothing open, or too long after, stands alone (missing its in punch); an
        /// in punch never closed stands alone too (missing its out punch, once the shift is over).
        /// </summary>
        public static TimeCard Card(IEnumerable<PunchRecord> punches, DateTime now, double maxShiftHours)
        {
            var card = new TimeCard();
            PunchPairRecord open = null;
            foreach (var punch in punches.OrderBy(p => p.Time))
            {
                if (punch.Status == "In")
                {
                    if (open != null && punch.IsTransfer && (punch.Time - open.In.Time).TotalHours <= maxShiftHours)
                    {
                        open.Out = punch;
                        open.Hours = Hours(open.In.Time, punch.Time);
                    }
                    open = new PunchPairRecord { In = punch };
                    card.Pairs.Add(open);
                }
                else if (open != null && (punch.Time - open.In.Time).TotalHours <= maxShiftHours)
                {
                    open.Out = punch;
                    open.Hours = Hours(open.In.Time, punch.Time);
                    open = null;
                }
                else
                {
                    open = null;
                    card.Pairs.Add(new PunchPairRecord { Out = punch });
                }
            }
            foreach (var pair in card.Pairs)
            {
                if (pair.In == null)
                {
                    card.Exceptions.Add(new TimeCardExceptionRecord { Date = pair.Date, Exception = MissingIn });
                }
                else if (pair.Out == null && (now - pair.In.Time).TotalHours > maxShiftHours)
                {
                    card.Exceptions.Add(new TimeCardExceptionRecord { Date = pair.Date, Exception = MissingOut });
                }
            }
            return card;
        }

        /// <summary>
        /// The non-critical exceptions against the schedule: a day's first in punch after its first
        /// shift starts, and its last out punch before its last shift ends.
        /// </summary>
        public static List<TimeCardExceptionRecord> ScheduleExceptions(TimeCard card, Func<DateTime, List<(DateTime Start, DateTime End)>> shiftsOn)
        {
            var found = new List<TimeCardExceptionRecord>();
            foreach (var day in card.Pairs.Where(p => p.In != null).GroupBy(p => p.Date))
            {
                var shifts = shiftsOn(day.Key);
                if (shifts.Count == 0)
                {
                    continue;
                }
                if (day.Min(p => p.In.Time) > shifts.Min(s => s.Start))
                {
                    found.Add(new TimeCardExceptionRecord { Date = day.Key, Exception = LateIn, IsCritical = false });
                }
                var lastOut = day.OrderBy(p => p.In.Time).Last().Out;
                if (lastOut != null && lastOut.Time < shifts.Max(s => s.End))
                {
                    found.Add(new TimeCardExceptionRecord { Date = day.Key, Exception = EarlyOut, IsCritical = false });
                }
            }
            return found;
        }

        /// <summary>
        /// A period needs the employee's approval once it has ended, until it is approved.
        /// </summary>
        public static bool NeedsApproval(Period period, DateTime today, bool approved)
        {
            return !approved && period.End < today;
        }

        /// <summary>
        /// The reason a missed punch is refused, or null: it can't be in the future, can't fall in
        /// an approved period, and can't repeat a punch at the same minute.
        /// </summary>
        public static string RefuseMissedPunch(PunchRecord punch, DateTime now, IEnumerable<PunchRecord> punches, bool periodApproved)
        {
            if (punch.Time > now)
            {
                return "A missed punch can't be in the future.";
            }
            if (periodApproved)
            {
                return "The time card of this pay period is approved.";
            }
            if (punches.Any(p => Math.Abs((p.Time - punch.Time).TotalMinutes) < 1))
            {
                return "There is already a punch at this time.";
            }
            return null;
        }
    }

    public class PunchRecord
    {
        public Guid PunchId { get; set; }
        public DateTime Time { get; set; }

        /// <summary>
        /// "In" or "Out" once stored; "Pending" for a missed-punch request.
        /// </summary>
        public string Status { get; set; }
        public string Activity { get; set; }
        public string Source { get; set; }
        public string Note { get; set; }
        public long? DepartmentId { get; set; }
        public bool IsTransfer { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public double? Accuracy { get; set; }
        public List<string> LaborItemIds { get; set; } = new List<string>();
        public DateTime Submitted { get; set; }
    }

    public class PunchPairRecord
    {
        public PunchRecord In { get; set; }
        public PunchRecord Out { get; set; }
        public decimal Hours { get; set; }

        /// <summary>
        /// A pair counts on the day of its in punch (of its out punch when it has none).
        /// </summary>
        public DateTime Date => (In ?? Out).Time.Date;
    }

    public class TimeCardExceptionRecord
    {
        public DateTime Date { get; set; }
        public string Exception { get; set; }
        public bool IsCritical { get; set; } = true;
    }

    public class TimeCard
    {
        public List<PunchPairRecord> Pairs { get; } = new List<PunchPairRecord>();
        public List<TimeCardExceptionRecord> Exceptions { get; } = new List<TimeCardExceptionRecord>();

        public decimal HoursBetween(DateTime first, DateTime last)
        {
            return Pairs.Where(p => p.Date >= first && p.Date <= last).Sum(p => p.Hours);
        }

        public List<TimeCardExceptionRecord> ExceptionsBetween(DateTime first, DateTime last)
        {
            return Exceptions.Where(e => e.Date >= first && e.Date <= last).ToList();
        }
    }

    public class Period
    {
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
    }

    public class MissedPunchRequest
    {
        public int ClientId { get; set; }
        public long EmployeeUid { get; set; }
        public PunchRecord Punch { get; set; }
    }

    public class TimeCardApproval
    {
        public int ClientId { get; set; }
        public long EmployeeUid { get; set; }
        public DateTime PeriodStart { get; set; }
        public string UserName { get; set; }
        public DateTime DateApproved { get; set; }
    }

    public class AttestationSurveyReply
    {
        public Guid AttestationSurveyId { get; set; }
        public int ClientId { get; set; }
        public long EmployeeId { get; set; }
        public DateTime PunchDateTime { get; set; }
        public DateTime Date { get; set; }
        public bool HasSurveyed { get; set; }
        public List<AttestationQuestionReply> Responses { get; set; } = new List<AttestationQuestionReply>();
    }

    public class AttestationQuestionReply
    {
        public Guid AttestationResponseId { get; set; }
        public Guid AttestationSurveyId { get; set; }
        public string Question { get; set; }
        public bool? Answer { get; set; }
        public int OrderNo { get; set; }
    }

    public partial class Store
    {
        /// <summary>
        /// The store of the server started last, for tests running it in-process.
        /// </summary>
        public static Store TimeCardsStore { get; private set; }

        public TimeCardSettings TimeCards { get; private set; }

        /// <summary>
        /// Accepted punches, keyed by "client/employee".
        /// </summary>
        public Dictionary<string, List<PunchRecord>> Punches { get; } = new Dictionary<string, List<PunchRecord>>();

        /// <summary>
        /// Missed punches employees asked for, waiting for the manager.
        /// </summary>
        public List<MissedPunchRequest> MissedPunchRequests { get; } = new List<MissedPunchRequest>();

        public List<TimeCardApproval> TimeCardApprovals { get; } = new List<TimeCardApproval>();

        public List<AttestationSurveyReply> Surveys { get; } = new List<AttestationSurveyReply>();

        /// <summary>
        /// The employee's accepted punches (a live list: callers lock Sync).
        /// </summary>
        public List<PunchRecord> PunchesOf(int clientId, long employeeUid)
        {
            var key = clientId + "/" + employeeUid;
            if (!Punches.TryGetValue(key, out var punches))
            {
                Punches[key] = punches = new List<PunchRecord>();
            }
            return punches;
        }

        public TimeCardApproval ApprovalOf(int clientId, long employeeUid, DateTime periodStart)
        {
            return TimeCardApprovals.FirstOrDefault(a => a.ClientId == clientId && a.EmployeeUid == employeeUid && a.PeriodStart == periodStart);
        }

        public bool IsApproved(int clientId, long employeeUid, DateTime periodStart)
        {
            return ApprovalOf(clientId, employeeUid, periodStart) != null;
        }

        public AttestationSurveyReply NewSurvey(int clientId, long employeeUid, PunchRecord punch)
        {
            var survey = new AttestationSurveyReply
            {
                AttestationSurveyId = Guid.NewGuid(),
                ClientId = clientId,
                EmployeeId = employeeUid,
                PunchDateTime = punch.Time,
                Date = punch.Time.Date,
            };
            var order = 0;
            foreach (var question in TimeCards.Attestation.Questions)
            {
                survey.Responses.Add(new AttestationQuestionReply { AttestationResponseId = Guid.NewGuid(), AttestationSurveyId = survey.AttestationSurveyId, Question = question, OrderNo = ++order });
            }
            Surveys.Add(survey);
            return survey;
        }

        /// <summary>
        /// Reads the area's seed: settings, extra users and access profiles, and the seeded punches
        /// (days ago and a time of day, so the history stays around today).
        /// </summary>
        public void LoadTimeCards(string path)
        {
            var seed = JsonSerializer.Deserialize<TimeCardSettings>(File.ReadAllText(path), Json);
            var today = DateTime.Now.Date;
            seed.PeriodAnchor = today.AddDays(-seed.CurrentPeriodStartedDaysAgo);
            TimeCardsStore = this;
            lock (Sync)
            {
                TimeCards = seed;
                foreach (var profile in seed.AccessProfiles)
                {
                    Seed.AccessProfiles[profile.Key] = profile.Value;
                }
                Seed.Users.AddRange(seed.Users);
                seed.OtherPay.ForEach(p => p.Date = today.AddDays(-p.DaysAgo));
                foreach (var punch in seed.Punches)
                {
                    PunchesOf(punch.ClientId, punch.EmployeeUid).Add(new PunchRecord
                    {
                        PunchId = Guid.NewGuid(),
                        Time = today.AddDays(-punch.DaysAgo).Add(TimeSpan.Parse(punch.Time, CultureInfo.InvariantCulture)),
                        Status = punch.Status,
                        Activity = "Work",
                        Source = "Seed",
                        DepartmentId = punch.DepartmentId,
                    });
                }
            }
        }
    }

    public class TimeCardSettings
    {
        public string TimeZone { get; set; }
        public int RecentPunchCount { get; set; } = 6;
        public double MaxShiftHours { get; set; } = 16;
        public int PayPeriodDays { get; set; } = 14;
        public int CurrentPeriodStartedDaysAgo { get; set; }
        public DayOfWeek WeekStartsOn { get; set; } = DayOfWeek.Monday;
        public string ApprovalVerbiage { get; set; }
        public SeedAttestation Attestation { get; set; } = new SeedAttestation();
        public List<SeedDepartment> Departments { get; set; } = new List<SeedDepartment>();
        public List<SeedLaborCategory> LaborCategories { get; set; } = new List<SeedLaborCategory>();
        public Dictionary<string, Dictionary<string, bool>> AccessProfiles { get; set; } = new Dictionary<string, Dictionary<string, bool>>();
        public List<SeedUser> Users { get; set; } = new List<SeedUser>();
        public List<SeedPunch> Punches { get; set; } = new List<SeedPunch>();

        /// <summary>
        /// Employees who don't approve their own time cards (the others are asked to).
        /// </summary>
        public List<long> ApprovalExemptEmployeeUids { get; set; } = new List<long>();

        /// <summary>
        /// Pay other than hours (tips, allowances) on a day of an employee's time card.
        /// </summary>
        public List<SeedOtherPay> OtherPay { get; set; } = new List<SeedOtherPay>();

        public IEnumerable<SeedOtherPay> OtherPayOf(int clientId, long employeeUid, DateTime date)
        {
            return OtherPay.Where(p => p.ClientId == clientId && p.EmployeeUid == employeeUid && p.Date == date);
        }

        /// <summary>
        /// The first day of a pay period; periods follow each other every PayPeriodDays days.
        /// </summary>
        public DateTime PeriodAnchor { get; set; }

        public Period PeriodOf(DateTime date)
        {
            var offset = (int)Math.Floor((date.Date - PeriodAnchor).TotalDays / PayPeriodDays);
            var start = PeriodAnchor.AddDays(offset * PayPeriodDays);
            return new Period { Start = start, End = start.AddDays(PayPeriodDays - 1) };
        }

        public Period WeekOf(DateTime date)
        {
            var start = date.Date.AddDays(-(((int)date.DayOfWeek - (int)WeekStartsOn + 7) % 7));
            return new Period { Start = start, End = start.AddDays(6) };
        }

        public string DepartmentName(long? uid)
        {
            return Departments.FirstOrDefault(d => d.Uid == uid)?.Description ?? "Home department";
        }

        public string LaborCodeNames(List<string> itemIds)
        {
            var names = LaborCategories.SelectMany(c => c.Items).Where(i => itemIds.Contains(i.Id)).Select(i => i.Name).ToList();
            return names.Count == 0 ? "" : string.Join(", ", names);
        }
    }

    public class SeedAttestation
    {
        public List<long> EmployeeUids { get; set; } = new List<long>();
        public List<string> Questions { get; set; } = new List<string>();
    }

    public class SeedDepartment
    {
        public long Uid { get; set; }
        public double Code { get; set; }
        public string Description { get; set; }
    }

    public class SeedLaborCategory
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string DefaultItemId { get; set; }
        public List<SeedLaborItem> Items { get; set; } = new List<SeedLaborItem>();
    }

    public class SeedLaborItem
    {
        public string Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }

    public class SeedOtherPay
    {
        public int ClientId { get; set; }
        public long EmployeeUid { get; set; }
        public int DaysAgo { get; set; }
        public string EarningCode { get; set; }
        public string Description { get; set; }
        public decimal Amount { get; set; }

        /// <summary>
        /// The day, DaysAgo before the server started.
        /// </summary>
        public DateTime Date { get; set; }
    }

    public class SeedPunch
    {
        public int ClientId { get; set; }
        public long EmployeeUid { get; set; }
        public int DaysAgo { get; set; }
        public string Time { get; set; }
        public string Status { get; set; }
        public long? DepartmentId { get; set; }
    }
}
