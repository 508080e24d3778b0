// Stand-in for the app's manager API (time-off and time-card approvals, managing an employee's record and time card).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// A manager works on the employees below him in the directory (his reports and theirs), on
    /// the same stored requests, punches and approvals the employees' own pages read: deciding a
    /// time-off request, approving a pay period, handling missed-punch requests, acknowledging
    /// exceptions, and adding, editing or deleting punches and hours.
    /// </summary>
    public static class ManagerArea
    {
        const string Time = "/mobiletimeservice/api";
        const string TimeV2 = Time + "/v2";

        public static void MapManager(this WebApplication app, Store store)
        {
            store.LoadManager(Path.Combine(AppContext.BaseDirectory, "seed.manager.json"));

            app.MapGet(TimeV2 + "/absencemanagement/clients/{clientId}/getmanagetimeoffrequests", (HttpRequest request, int clientId) =>
                Manager(store, request, clientId, session =>
                {
                    var rows = store.TimeOff.Employees
                        .Where(e => e.ClientId == clientId && store.Manages(session, e.EmployeeUid))
                        .SelectMany(e => e.Requests.Select(r => TimeOffRow(store, e, r)))
                        .ToList();
                    return Results.Json(rows, Store.Json);
                }));

            app.MapPost(Time + "/v3/absencemanagement/getmanagetimeOffRequestdetails", async (HttpRequest request) =>
            {
                var body = await ReadAsync(request);
                return Manager(store, request, 0, session =>
                {
                    var employee = FindTimeOffEmployee(store, session, body.Guid("timeOffRequestId"), out var record);
                    return employee == null
                        ? Requests.Message(404, "Time off request not found.")
                        : Results.Json(store.TimeOff.Details(store, employee, record, body.Bool("hasSchedule")), Store.Json);
                });
            });

            app.MapMethods(Time + "/v3/absencemanagement/updatemanagetimeoffrequeststatus", new[] { "PATCH" }, async (HttpRequest request) =>
            {
                var body = await ReadAsync(request);
                return Manager(store, request, 0, session =>
                {
                    var employee = FindTimeOffEmployee(store, session, body.Guid("timeOffRequestId"), out var record);
                    if (employee == null)
                    {
                        return Requests.Message(404, "Time off request not found.");
                    }
                    var refusal = ManagerRules.RefuseTimeOffDecision(record.Status, body.Text("status"));
                    if (refusal != null)
                    {
                        return Results.Text(refusal, statusCode: 400);
                    }
                    record.Status = body.Text("status");
                    record.StatusUpdateDate = DateTime.Now;
                    if (!string.IsNullOrWhiteSpace(body.Text("comment")))
                    {
                        record.Comments.Add(new CommentReply { Comment = body.Text("comment"), Source = "Reviewer", TimeStamp = DateTime.Now });
                    }
                    return Results.Ok();
                });
            });

            app.MapGet("/mobilehrservice/api/v2/clients/{clientId}/employees/{employeeUid}/manageemployeeprofile", (HttpRequest request, int clientId, long employeeUid) =>
                Employee(store, request, clientId, employeeUid, (session, person) =>
                {
                    var manager = store.People.Directory.FirstOrDefault(e => e.ClientId == clientId && e.EmployeeUid == person.ManagerUid);
                    var address = store.ProfileOf(clientId, employeeUid).Contact.LegalAddress;
                    return Results.Json(new Dictionary<string, object>
                    {
                        ["id"] = person.EmployeeId, ["tenantId"] = store.People.TenantOf(clientId), ["clientId"] = clientId,
                        ["employeeNumber"] = person.EmployeeNumber, ["statusType"] = "Active", ["jobTitle"] = person.JobTitle,
                        ["hireDate"] = person.HireDate, ["workEmail"] = person.WorkEmail, ["workPhone"] = person.WorkPhone,
                        ["workPhoneNumberExtension"] = person.WorkPhoneNumberExtension,
                        ["person"] = new Dictionary<string, object> { ["firstName"] = person.FirstName, ["lastName"] = person.LastName },
                        ["manager"] = new Dictionary<string, object> { ["managerEmployeeNumber"] = manager?.EmployeeNumber.ToString(CultureInfo.InvariantCulture), ["managerClientId"] = clientId.ToString(CultureInfo.InvariantCulture) },
                        ["departmentCode"] = person.DepartmentCode, ["departmentDescription"] = person.DepartmentDescription,
                        ["primaryAddress"] = string.IsNullOrWhiteSpace(address?.Line1) ? null : new Dictionary<string, object>
                        {
                            ["addressType"] = "Legal", ["addressLine1"] = address.Line1, ["addressLine2"] = address.Line2, ["suite"] = address.Suite,
                            ["city"] = address.City, ["state"] = address.State, ["zip"] = address.Zip, ["county"] = address.County, ["country"] = address.Country,
                        },
                    }, Store.Json);
                }, "HasManageEmployees"));

            app.MapGet(TimeV2 + "/clients/{clientId}/payperiodreview", (HttpRequest request, int clientId) =>
                Manager(store, request, clientId, session =>
                {
                    var team = store.People.Directory.Where(e => e.ClientId == clientId && store.Manages(session, e.EmployeeUid)).OrderBy(e => e.LastName).ToList();
                    return Results.Json(new Dictionary<string, object>
                    {
                        ["ClientId"] = clientId,
                        ["TotalEmployeeCount"] = team.Count,
                        ["EmployeePayPeriodReviews"] = team.Select(e => new Dictionary<string, object>
                        {
                            ["EmployeeUId"] = e.EmployeeUid, ["ClientId"] = clientId, ["FirstName"] = e.FirstName, ["LastName"] = e.LastName,
                            ["CurrentPayPeriod"] = PeriodCounts(store, clientId, e.EmployeeUid, false),
                            ["PreviousPayPeriod"] = PeriodCounts(store, clientId, e.EmployeeUid, true),
                        }).ToList(),
                    }, Store.Json);
                }));

            app.MapGet(TimeV2 + "/clients/{clientId}/employees/{employeeId}/employeepayperiodreview", (HttpRequest request, int clientId, long employeeId) =>
                Employee(store, request, clientId, employeeId, (session, person) => Results.Json(new Dictionary<string, object>
                {
                    ["currentPayPeriod"] = Review(store, clientId, employeeId, false),
                    ["previousPayPeriod"] = Review(store, clientId, employeeId, true),
                }, Store.Json)));

            app.MapGet(TimeV2 + "/clients/{clientId}/employees/{employeeUId}/gettimecardday", (HttpRequest request, int clientId, long employeeUId) =>
                Employee(store, request, clientId, employeeUId, (session, person) =>
                {
                    if (!DateTime.TryParseExact(request.Query("date"), "MM-dd-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                    {
                        return Requests.Message(400, "The date is not valid.");
                    }
                    return Results.Json(Day(store, clientId, employeeUId, date), Store.Json);
                }));

            app.MapGet(TimeV2 + "/clients/{clientId}/clientearningcodes", (HttpRequest request, int clientId) =>
                Manager(store, request, clientId, session => Results.Json(store.ManagerSeed.EarningCodes, Store.Json)));

            app.MapGet(TimeV2 + "/clients/{clientId}/timecardexceptionreasoncodes/{policyId}/{exceptionId}", (HttpRequest request, int clientId, string policyId, Guid exceptionId) =>
                Manager(store, request, clientId, session => Results.Json(store.ManagerSeed.ReasonCodes, Store.Json)));

            app.MapPut(TimeV2 + "/acknowledgetimecardexception/{clientId}", async (HttpRequest request, int clientId) =>
            {
                var body = await ReadAsync(request);
                return Manager(store, request, clientId, session =>
                {
                    var found = store.ExceptionsOfTeam(session).FirstOrDefault(x => x.Id == body.Guid("timeCardExceptionId"));
                    if (found == null)
                    {
                        return Requests.Message(404, "No such time card exception.");
                    }
                    var refusal = ManagerRules.RefuseAcknowledgement(store.ManagerSeed.ReasonCodes.Select(r => r.Id), body.Text("reasonCategoryId"), store.Acknowledged.ContainsKey(found.Id));
                    if (refusal != null)
                    {
                        return Requests.Message(400, refusal);
                    }
                    store.Acknowledged[found.Id] = new Acknowledgement { ReasonCategoryId = Guid.Parse(body.Text("reasonCategoryId")), Note = body.Text("note") };
                    return Results.Ok();
                });
            });

            app.MapPut(TimeV2 + "/ApproveMissedPunch", async (HttpRequest request) => await DecideMissedPunch(store, request, true));
            app.MapDelete(TimeV2 + "/DenyMissedPunch", async (HttpRequest request) => await DecideMissedPunch(store, request, false));

            app.MapPost(TimeV2 + "/ManagerAddPunch", async (HttpRequest request) =>
            {
                var body = await ReadAsync(request);
                return Change(store, request, body, (punches, hours, locked) =>
                {
                    var time = body.Date("punchDateTime");
                    var refusal = ManagerRules.RefusePunchTime(time, DateTime.Now, punches, null, locked(time));
                    if (refusal != null)
                    {
                        return refusal;
                    }
                    var punch = new PunchRecord
                    {
                        PunchId = Guid.NewGuid(), Time = time, Activity = Activity(body.Int("punchActivityTypeId")), Source = "ManagerTimeCardPage",
                        Note = body.Text("note"), DepartmentId = body.Long("departmentUid") == 0 ? (long?)null : body.Long("departmentUid"),
                        IsTransfer = body.Bool("isTransfer"), Submitted = DateTime.Now,
                    };
                    punch.Status = PunchRules.ResolveStatus(StatusName(body.Int("punchStatusTypeId")), punch, punches, store.TimeCards.MaxShiftHours);
                    punches.Add(punch);
                    return null;
                });
            });

            app.MapPut(TimeV2 + "/ManagerEditPunch", async (HttpRequest request) =>
            {
                var body = await ReadAsync(request);
                return Change(store, request, body, (punches, hours, locked) =>
                {
                    var pair = FindPair(store, punches, body.Guid("punchPairId"));
                    var edited = body.Int("inStatus") == Edited ? pair?.In : body.Int("outStatus") == Edited ? pair?.Out : null;
                    if (edited == null)
                    {
                        return "No such punch.";
                    }
                    var time = body.Date(edited == pair.In ? "inPunchDateTime" : "outPunchDateTime");
                    var refusal = ManagerRules.RefusePunchTime(time, DateTime.Now, punches, edited, locked(edited.Time) || locked(time));
                    if (refusal != null)
                    {
                        return refusal;
                    }
                    edited.Time = time;
                    edited.Note = body.Text(edited == pair.In ? "inPunchNote" : "outPunchNote") ?? edited.Note;
                    edited.Source = "ManagerTimeCardPage";
                    return null;
                });
            });

            app.MapDelete(TimeV2 + "/ManagerDeletePunch", async (HttpRequest request) =>
            {
                var body = await ReadAsync(request);
                return Change(store, request, body, (punches, hours, locked) =>
                {
                    var pair = FindPair(store, punches, body.Guid("punchPairId"));
                    var deleted = body.Int("inStatus") == Deleted ? pair?.In : body.Int("outStatus") == Deleted ? pair?.Out : null;
                    if (deleted == null)
                    {
                        return "No such punch.";
                    }
                    if (locked(deleted.Time))
                    {
                        return ManagerRules.Locked;
                    }
                    punches.Remove(deleted);
                    return null;
                });
            });

            app.MapPost(TimeV2 + "/ManagerAddHours", async (HttpRequest request) =>
            {
                var body = await ReadAsync(request);
                return Change(store, request, body, (punches, hours, locked) =>
                {
                    var date = body.Date("displayDate").Date;
                    var refusal = ManagerRules.RefuseHours(body.Decimal("total"), store.ManagerSeed.EarningCodes.Any(c => c.ClientEarningCodeUid == body.Text("earningCodeUid")), locked(date));
                    if (refusal != null)
                    {
                        return refusal;
                    }
                    hours.Add(new HourRecord
                    {
                        HourId = Guid.NewGuid().ToString(), Date = date, Total = body.Decimal("total"),
                        EarningCodeUid = body.Text("earningCodeUid"), DepartmentUid = body.Long("departmentUid"),
                    });
                    return null;
                });
            });

            app.MapPut(TimeV2 + "/ManagerEditHours", async (HttpRequest request) =>
            {
                var body = await ReadAsync(request);
                return Change(store, request, body, (punches, hours, locked) =>
                {
                    var hour = hours.FirstOrDefault(h => h.HourId == body.Text("hourId"));
                    if (hour == null)
                    {
                        return "No such hours.";
                    }
                    var refusal = ManagerRules.RefuseHours(body.Decimal("total"), store.ManagerSeed.EarningCodes.Any(c => c.ClientEarningCodeUid == body.Text("earningCodeUid")), locked(hour.Date));
                    if (refusal != null)
                    {
                        return refusal;
                    }
                    hour.Total = body.Decimal("total");
                    hour.EarningCodeUid = body.Text("earningCodeUid");
                    hour.DepartmentUid = body.Long("departmentUid");
                    return null;
                });
            });

            app.MapDelete(TimeV2 + "/ManagerDeleteHours", async (HttpRequest request) =>
            {
                var body = await ReadAsync(request);
                return Change(store, request, body, (punches, hours, locked) =>
                {
                    var hour = hours.FirstOrDefault(h => h.HourId == body.Text("hourId"));
                    if (hour == null)
                    {
                        return "No such hours.";
                    }
                    if (locked(hour.Date))
                    {
                        return ManagerRules.Locked;
                    }
                    hours.Remove(hour);
                    return null;
                });
            });
        }

        const int Edited = 5;
        const int Deleted = 6;

        /// <summary>
        /// The manager's approval of an employee's pay period (POST time/timecardapproval for
        /// someone else than the caller): once the period is over, with no critical exception left
        /// unacknowledged and no missed punch waiting, and only once. The employee sees it too.
        /// </summary>
        public static IResult ApproveTimeCard(Store store, Session session, Dictionary<string, string> fields)
        {
            long.TryParse(fields.Field("EmployeeUid"), out var employeeUid);
            if (fields.IntField("ClientId") != session.ClientId || !DateTime.TryParse(fields.Field("StartDate"), CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out var start))
            {
                return Requests.Message(400, "The time card to approve is not valid.");
            }
            lock (store.Sync)
            {
                if (!store.Manages(session, employeeUid))
                {
                    return Requests.Message(403, "The employee is not in your team.");
                }
                var period = store.TimeCards.PeriodOf(start.Date);
                var refusal = ManagerRules.RefuseApproval(period, start.Date, DateTime.Now.Date,
                    Exceptions(store, session.ClientId, employeeUid).Count(x => x.IsCritical && x.Date >= period.Start && x.Date <= period.End && !store.Acknowledged.ContainsKey(x.Id)),
                    MissedPunchesOf(store, session.ClientId, employeeUid).Count(p => p.Time.Date >= period.Start && p.Time.Date <= period.End),
                    store.ManagerApprovals.Any(a => a.ClientId == session.ClientId && a.EmployeeUid == employeeUid && a.PeriodStart == period.Start));
                if (refusal != null)
                {
                    return Requests.Message(409, refusal);
                }
                var approval = new TimeCardApproval
                {
                    ClientId = session.ClientId, EmployeeUid = employeeUid, PeriodStart = period.Start,
                    UserName = session.User.FirstName + " " + session.User.LastName, DateApproved = DateTime.Now,
                };
                store.ManagerApprovals.Add(approval);
                store.TimeCardApprovals.Add(approval);
                return Results.Json(new Dictionary<string, object>
                {
                    ["UserName"] = approval.UserName,
                    ["DateApproved"] = approval.DateApproved.ToString("yyyy-MM-ddTHH:mm:ss"),
                    ["DateApprovedString"] = approval.DateApproved.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture),
                }, Store.Json);
            }
        }

        /// <summary>
        /// Runs reply when the caller is signed in (at clientId, unless 0) and may manage people.
        /// </summary>
        static IResult Manager(Store store, HttpRequest request, int clientId, Func<Session, IResult> reply)
        {
            var session = store.FindSession(request);
            if (session == null)
            {
                return Requests.Unauthorized();
            }
            if (clientId != 0 && session.ClientId != clientId)
            {
                return Requests.Message(403, "Not allowed for this client.");
            }
            lock (store.Sync)
            {
                return reply(session);
            }
        }

        /// <summary>
        /// Runs reply for an employee of the manager's team, or of the client for a holder of
        /// everyoneFlag.
        /// </summary>
        static IResult Employee(Store store, HttpRequest request, int clientId, long employeeUid, Func<Session, SeedPerson, IResult> reply, string everyoneFlag = null)
        {
            return Manager(store, request, clientId, session =>
            {
                var person = store.People.Directory.FirstOrDefault(e => e.ClientId == clientId && e.EmployeeUid == employeeUid);
                var everyone = everyoneFlag != null && (store.AccessOf(session.User, clientId)?.GetValueOrDefault(everyoneFlag) ?? false);
                return person == null || !(everyone || store.Manages(session, employeeUid)) ? Requests.Message(403, "The employee is not in your team.") : reply(session, person);
            });
        }

        /// <summary>
        /// Applies a change to the punches or hours of the body's employee (or the employee of the
        /// body's punch pair); change returns the
        /// reason it is refused (409), or null. locked tells whether a time falls in a pay period
        /// the manager has approved.
        /// </summary>
        static IResult Change(Store store, HttpRequest request, Body body, Func<List<PunchRecord>, List<HourRecord>, Func<DateTime, bool>, string> change)
        {
            return Manager(store, request, 0, session =>
            {
                var clientId = session.ClientId;
                var employeeUid = body.Long("employeeUid") != 0 ? body.Long("employeeUid")
                    : store.Punches.Where(p => p.Value.Any(x => x.PunchId == body.Guid("punchPairId"))).Select(p => long.Parse(p.Key.Split('/')[1])).FirstOrDefault();
                if (!store.Manages(session, employeeUid))
                {
                    return Requests.Message(403, "The employee is not in your team.");
                }
                var refusal = change(store.PunchesOf(clientId, employeeUid), store.HoursOf(clientId, employeeUid), time => store.IsLocked(clientId, employeeUid, time));
                return refusal == null ? Results.Ok() : Requests.Message(409, refusal);
            });
        }

        static async Task<IResult> DecideMissedPunch(Store store, HttpRequest request, bool approve)
        {
            var body = await ReadAsync(request);
            return Manager(store, request, 0, session =>
            {
                var found = store.MissedPunchRequests.FirstOrDefault(r => r.Punch.PunchId == body.Guid("punchId") && r.ClientId == session.ClientId);
                if (found == null || !store.Manages(session, found.EmployeeUid))
                {
                    return Requests.Message(404, "No such missed punch request.");
                }
                var punches = store.PunchesOf(found.ClientId, found.EmployeeUid);
                if (approve)
                {
                    var refusal = ManagerRules.RefusePunchTime(found.Punch.Time, DateTime.Now, punches, null, store.IsLocked(found.ClientId, found.EmployeeUid, found.Punch.Time));
                    if (refusal != null)
                    {
                        return Requests.Message(409, refusal);
                    }
                    var asked = store.MissedPunchStatus.TryGetValue(found.Punch.PunchId, out var status) ? status : null;
                    found.Punch.Status = PunchRules.ResolveStatus(asked, found.Punch, punches, store.TimeCards.MaxShiftHours);
                    punches.Add(found.Punch);
                }
                store.MissedPunchRequests.Remove(found);
                return Results.Ok();
            });
        }

        static TimeOffEmployee FindTimeOffEmployee(Store store, Session session, Guid requestId, out TimeOffRecord record)
        {
            record = null;
            foreach (var employee in store.TimeOff.Employees.Where(e => e.ClientId == session.ClientId && store.Manages(session, e.EmployeeUid)))
            {
                record = employee.Requests.FirstOrDefault(r => r.Id == requestId.ToString());
                if (record != null)
                {
                    return employee;
                }
            }
            return null;
        }

        static Dictionary<string, object> TimeOffRow(Store store, TimeOffEmployee employee, TimeOffRecord record)
        {
            var person = store.People.Directory.FirstOrDefault(e => e.ClientId == employee.ClientId && e.EmployeeUid == employee.EmployeeUid);
            var benefit = employee.Benefits.FirstOrDefault(b => b.BenefitId == record.BenefitId);
            return new Dictionary<string, object>
            {
                ["TimeOffRequestId"] = record.Id, ["BenefitCode"] = benefit?.BenefitCode, ["BenefitId"] = record.BenefitId,
                ["StatusCode"] = record.Status, ["CreateDate"] = record.Created, ["FromDate"] = record.FromDate, ["ToDate"] = record.ToDate,
                ["TotalHours"] = record.TotalHours, ["EmployeeId"] = EmployeeGuid(employee.EmployeeUid, employee.ClientId),
                ["FirstName"] = person?.FirstName, ["LastName"] = person?.LastName, ["TenureDate"] = person?.HireDate ?? DateTime.Today,
                ["BalanceHours"] = benefit == null ? (decimal?)null : TimeOffBook.Balance(employee, benefit).AvailableBalance,
                ["StatusUpdateTime"] = record.StatusUpdateDate,
            };
        }

        /// <summary>
        /// The app's EmployeeGuidHelper: the employee uid in bytes 0-7, the client id in 12-15.
        /// </summary>
        static Guid EmployeeGuid(long employeeUid, int clientId)
        {
            var bytes = new byte[16];
            BitConverter.GetBytes(employeeUid).CopyTo(bytes, 0);
            BitConverter.GetBytes(clientId).CopyTo(bytes, 12);
            return new Guid(bytes);
        }

        static Period PeriodOf(Store store, bool previous)
        {
            var current = store.TimeCards.PeriodOf(DateTime.Now.Date);
            return previous ? store.TimeCards.PeriodOf(current.Start.AddDays(-1)) : current;
        }

        static bool NeedsApproval(Store store, int clientId, long employeeUid, Period period)
        {
            return PunchRules.NeedsApproval(period, DateTime.Now.Date, store.ManagerApprovals.Any(a => a.ClientId == clientId && a.EmployeeUid == employeeUid && a.PeriodStart == period.Start));
        }

        static Dictionary<string, object> PeriodCounts(Store store, int clientId, long employeeUid, bool previous)
        {
            var period = PeriodOf(store, previous);
            var open = Exceptions(store, clientId, employeeUid).Where(x => x.Date >= period.Start && x.Date <= period.End && !store.Acknowledged.ContainsKey(x.Id)).ToList();
            return new Dictionary<string, object>
            {
                ["NumberOfMissedPunchesRequests"] = MissedPunchesOf(store, clientId, employeeUid).Count(p => p.Time.Date >= period.Start && p.Time.Date <= period.End),
                ["NumberOfCriticalExceptions"] = open.Count(x => x.IsCritical),
                ["NumberOfNonCriticalExceptions"] = open.Count(x => !x.IsCritical),
                ["NeedsApproval"] = NeedsApproval(store, clientId, employeeUid, period),
                ["StartDate"] = Date(period.Start),
                ["EndDate"] = Date(period.End),
            };
        }

        static Dictionary<string, object> Review(Store store, int clientId, long employeeUid, bool previous)
        {
            var period = PeriodOf(store, previous);
            var open = Exceptions(store, clientId, employeeUid).Where(x => x.Date >= period.Start && x.Date <= period.End && !store.Acknowledged.ContainsKey(x.Id)).ToList();
            var timeOff = store.TimeOff.Find(clientId, employeeUid).Requests.Where(r => r.Active && r.FromDate <= period.End && r.ToDate >= period.Start).ToList();
            return new Dictionary<string, object>
            {
                ["startDate"] = Date(period.Start),
                ["endDate"] = Date(period.End),
                ["approvalVerbiage"] = store.TimeCards.ApprovalVerbiage,
                ["isTimeCardApprovalEnabled"] = true,
                ["timeCardNeedsApporval"] = NeedsApproval(store, clientId, employeeUid, period),
                ["numberOfCriticalExceptions"] = open.Count(x => x.IsCritical),
                ["numberOfTimeOffRequests"] = timeOff.Count(r => r.Status == "Pending"),
                ["exceptionDetails"] = open.Select(x => ExceptionReply(store, clientId, x, period)).ToList(),
                ["missedPunches"] = MissedPunchesOf(store, clientId, employeeUid).Where(p => p.Time.Date >= period.Start && p.Time.Date <= period.End).Select(p => MissedPunchReply(store, clientId, employeeUid, p)).ToList(),
                ["timeCardApprovalHistory"] = store.TimeCardApprovals.Where(a => a.ClientId == clientId && a.EmployeeUid == employeeUid && a.PeriodStart == period.Start)
                    .Select(a => new Dictionary<string, object> { ["userName"] = a.UserName, ["dateApproved"] = a.DateApproved.ToString("yyyy-MM-ddTHH:mm:ss") }).ToList(),
                ["timeOffRequestSummaryForEmployee"] = timeOff.Select(r => new Dictionary<string, object>
                {
                    ["timeOffRequestId"] = r.Id, ["benefitId"] = r.BenefitId, ["statusCode"] = r.Status, ["statusUpdateTime"] = r.StatusUpdateDate,
                    ["benefitCode"] = store.TimeOff.Find(clientId, employeeUid).Benefits.FirstOrDefault(b => b.BenefitId == r.BenefitId)?.BenefitCode,
                    ["fromDate"] = Date(r.FromDate), ["toDate"] = Date(r.ToDate), ["totalHours"] = r.TotalHours,
                }).ToList(),
            };
        }

        /// <summary>
        /// One day of an employee's time card: punch pairs with their hours, added hours,
        /// exceptions (acknowledged ones marked edited), missed punches waiting, the shift.
        /// </summary>
        static Dictionary<string, object> Day(Store store, int clientId, long employeeUid, DateTime date)
        {
            var settings = store.TimeCards;
            var card = PunchRules.Card(store.PunchesOf(clientId, employeeUid), DateTime.Now, settings.MaxShiftHours);
            var hours = store.HoursOf(clientId, employeeUid).Where(h => h.Date == date).ToList();
            var pairs = card.Pairs.Where(p => p.Date == date).ToList();
            var period = settings.PeriodOf(date);
            var groups = pairs.Where(p => p.Hours > 0).Select(p => (Department: p.In.DepartmentId ?? 0, Earning: PunchRules.RegularDescription, Amount: p.Hours))
                .Concat(hours.Select(h => (Department: h.DepartmentUid, Earning: EarningName(store, h.EarningCodeUid), Amount: h.Total)))
                .GroupBy(g => (g.Department, g.Earning))
                .Select(g => new Dictionary<string, object>
                {
                    ["departmentUid"] = g.Key.Department, ["displayDepartment"] = settings.DepartmentName(g.Key.Department),
                    ["laborCodes"] = "", ["displayEarning"] = g.Key.Earning, ["amount"] = g.Sum(x => x.Amount),
                }).ToList();
            return new Dictionary<string, object>
            {
                ["displayDate"] = date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture),
                ["isLocked"] = store.IsLocked(clientId, employeeUid, date),
                ["punchPairList"] = pairs.Select(p => PairReply(store, clientId, employeeUid, p)).ToList(),
                ["hourList"] = hours.Select(h => HourReply(store, clientId, employeeUid, h)).ToList(),
                ["hourGroups"] = groups,
                ["exceptionList"] = Exceptions(store, clientId, employeeUid).Where(x => x.Date == date).Select(x => ExceptionReply(store, clientId, x, period)).ToList(),
                ["unprocessedPunchList"] = MissedPunchesOf(store, clientId, employeeUid).Where(p => p.Time.Date == date).Select(p => MissedPunchReply(store, clientId, employeeUid, p)).ToList(),
                ["scheduleList"] = TimeOffBook.Shifts(store.TimeOff.Find(clientId, employeeUid), date)
                    .Select(s => new Dictionary<string, object> { ["start"] = s.Start, ["end"] = s.End, ["totalHours"] = (decimal)(s.End - s.Start).TotalHours }).ToList(),
                ["otherPayList"] = settings.OtherPayOf(clientId, employeeUid, date)
                    .Select(p => new Dictionary<string, object> { ["earningCode"] = p.EarningCode, ["displayEarning"] = p.Description, ["amount"] = p.Amount }).ToList(),
            };
        }

        static Dictionary<string, object> PairReply(Store store, int clientId, long employeeUid, PunchPairRecord pair)
        {
            return new Dictionary<string, object>
            {
                ["punchPairId"] = (pair.In ?? pair.Out).PunchId,
                ["displayInRoundedPunchDateTime"] = pair.In?.Time.ToString("h:mm tt", CultureInfo.InvariantCulture),
                ["displayOutRoundedPunchDateTime"] = pair.Out?.Time.ToString("h:mm tt", CultureInfo.InvariantCulture),
                ["hours"] = pair.Hours > 0
                    ? new[] { new Dictionary<string, object> { ["hourId"] = (pair.In ?? pair.Out).PunchId.ToString(), ["clientId"] = clientId, ["employeeUid"] = employeeUid, ["total"] = pair.Hours, ["displayEarning"] = PunchRules.RegularDescription } }
                    : new Dictionary<string, object>[0],
                ["inPunchDateTime"] = pair.In?.Time ?? default,
                ["inOriginalPunchDateTime"] = pair.In?.Time ?? default,
                ["inPunchActivityTypeId"] = pair.In == null ? (int?)null : ActivityId(pair.In.Activity),
                ["inPunchDepartmentUid"] = pair.In?.DepartmentId,
                ["inPunchIsDepartmentTransfer"] = pair.In?.IsTransfer ?? false,
                ["inPunchNote"] = pair.In?.Note,
                ["inStatus"] = pair.In == null ? 0 : 2,
                ["inPunchIsEdited"] = pair.In?.Source == "ManagerTimeCardPage",
                ["outPunchDateTime"] = pair.Out?.Time ?? default,
                ["outOriginalPunchDateTime"] = pair.Out?.Time ?? default,
                ["outPunchActivityTypeId"] = pair.Out == null ? (int?)null : ActivityId(pair.Out.Activity),
                ["outPunchDepartmentUid"] = pair.Out?.DepartmentId,
                ["outPunchIsDepartmentTransfer"] = pair.Out?.IsTransfer ?? false,
                ["outPunchNote"] = pair.Out?.Note,
                ["outStatus"] = pair.Out == null ? 0 : 3,
                ["outPunchIsEdited"] = pair.Out?.Source == "ManagerTimeCardPage",
                ["laborPunchAssociation"] = (pair.In ?? pair.Out).LaborItemIds.Select(id => new Dictionary<string, object>
                {
                    ["laborCategoryId"] = store.TimeCards.LaborCategories.FirstOrDefault(c => c.Items.Any(i => i.Id == id))?.Id, ["laborCategoryItemId"] = id,
                }).ToList(),
            };
        }

        static Dictionary<string, object> HourReply(Store store, int clientId, long employeeUid, HourRecord hour)
        {
            return new Dictionary<string, object>
            {
                ["hourId"] = hour.HourId, ["clientId"] = clientId, ["employeeUid"] = employeeUid, ["departmentUid"] = hour.DepartmentUid,
                ["earningCodeUid"] = hour.EarningCodeUid, ["displayDate"] = Date(hour.Date), ["startDateTime"] = Date(hour.Date), ["endDateTime"] = Date(hour.Date),
                ["displayDepartment"] = store.TimeCards.DepartmentName(hour.DepartmentUid), ["displayEarning"] = EarningName(store, hour.EarningCodeUid),
                ["total"] = hour.Total, ["totalString"] = hour.Total.ToString("0.00", CultureInfo.InvariantCulture), ["canBeProcessed"] = true, ["status"] = 0,
            };
        }

        static Dictionary<string, object> ExceptionReply(Store store, int clientId, ExceptionRecord exception, Period period)
        {
            store.Acknowledged.TryGetValue(exception.Id, out var acknowledged);
            return new Dictionary<string, object>
            {
                ["timeCardExceptionId"] = exception.Id, ["timeCardExceptionPolicyId"] = store.ManagerSeed.ExceptionPolicyId, ["clientId"] = clientId,
                ["date"] = Date(exception.Date), ["exception"] = exception.Exception, ["isCritical"] = exception.IsCritical, ["isEdited"] = acknowledged != null,
                ["note"] = acknowledged?.Note, ["reasonCategoryId"] = acknowledged?.ReasonCategoryId, ["reasonCodeAssociationCount"] = store.ManagerSeed.ReasonCodes.Count,
                ["payPeriodStartDate"] = Date(period.Start), ["payPeriodEndDate"] = Date(period.End),
            };
        }

        static Dictionary<string, object> MissedPunchReply(Store store, int clientId, long employeeUid, PunchRecord punch)
        {
            return new Dictionary<string, object>
            {
                ["punchId"] = punch.PunchId, ["clientId"] = clientId, ["employeeUid"] = employeeUid, ["departmentUid"] = punch.DepartmentId ?? 0,
                ["punchDateTime"] = punch.Time.ToString("yyyy-MM-ddTHH:mm:ss"), ["punchActivityTypeId"] = ActivityId(punch.Activity),
                ["punchSourceTypeId"] = 10, ["punchStatusTypeId"] = (store.MissedPunchStatus.TryGetValue(punch.PunchId, out var status) ? status : null) == "Out" ? 3 : 2,
                ["isTransfer"] = punch.IsTransfer, ["note"] = punch.Note == null ? null : new Dictionary<string, string> { ["noteText"] = punch.Note },
            };
        }

        static List<ExceptionRecord> Exceptions(Store store, int clientId, long employeeUid)
        {
            return store.ExceptionsOf(clientId, employeeUid).ToList();
        }

        static IEnumerable<PunchRecord> MissedPunchesOf(Store store, int clientId, long employeeUid)
        {
            return store.MissedPunchRequests.Where(r => r.ClientId == clientId && r.EmployeeUid == employeeUid).Select(r => r.Punch).OrderBy(p => p.Time);
        }

        static PunchPairRecord FindPair(Store store, List<PunchRecord> punches, Guid pairId)
        {
            return PunchRules.Card(punches, DateTime.Now, store.TimeCards.MaxShiftHours).Pairs.FirstOrDefault(p => (p.In ?? p.Out).PunchId == pairId);
        }

        public static string EarningName(Store store, string earningCodeUid)
        {
            return store.ManagerSeed.EarningCodes.FirstOrDefault(c => c.ClientEarningCodeUid == earningCodeUid)?.ClientEarningDescription ?? "";
        }

        static string Activity(int id)
        {
            return id == 2 ? "Meal" : id == 3 ? "Break" : "Work";
        }

        static int ActivityId(string activity)
        {
            return activity == "Meal" ? 2 : activity == "Break" ? 3 : 1;
        }

        static string StatusName(int id)
        {
            return id == 2 ? "In" : id == 3 ? "Out" : null;
        }

        static string Date(DateTime date)
        {
            return date.ToString("yyyy-MM-ddT00:00:00");
        }

        static async Task<Body> ReadAsync(HttpRequest request)
        {
            return new Body(await Requests.ReadFieldsAsync(request));
        }
    }

    /// <summary>
    /// The rules the manager's decisions rest on; each returns why a change is refused, or null.
    /// </summary>
    public static class ManagerRules
    {
        public const string Locked = "The time card of this pay period is approved.";

        /// <summary>
        /// A pending request can be approved, denied or canceled; an approved one only canceled.
        /// </summary>
        public static string RefuseTimeOffDecision(string current, string wanted)
        {
            if (wanted != "Approved" && wanted != "Denied" && wanted != "Canceled")
            {
                return "Unknown status.";
            }
            if (current == "Pending" || (current == "Approved" && wanted == "Canceled"))
            {
                return null;
            }
            return "This request is already " + current.ToLowerInvariant() + ".";
        }

        /// <summary>
        /// A pay period is approved by the manager once, after it ends, when each exception has
        /// been acknowledged and no missed punch waits for a decision.
        /// </summary>
        public static string RefuseApproval(Period period, DateTime start, DateTime today, int openExceptions, int missedPunches, bool approved)
        {
            if (period.Start != start)
            {
                return "The time card to approve is not valid.";
            }
            if (approved)
            {
                return "This time card is already approved.";
            }
            if (period.End >= today)
            {
                return "The pay period has not ended yet.";
            }
            if (openExceptions > 0)
            {
                return "Acknowledge the time card exceptions first.";
            }
            if (missedPunches > 0)
            {
                return "Approve or deny the missed punch requests first.";
            }
            return null;
        }

        /// <summary>
        /// A punch can't be in the future, in an approved pay period, or at the minute of another
        /// punch (other than the one being moved).
        /// </summary>
        public static string RefusePunchTime(DateTime time, DateTime now, IEnumerable<PunchRecord> punches, PunchRecord moved, bool locked)
        {
            if (time == default || time > now)
            {
                return "A punch can't be in the future.";
            }
            if (locked)
            {
                return Locked;
            }
            if (punches.Any(p => p != moved && Math.Abs((p.Time - time).TotalMinutes) < 1))
            {
                return "There is already a punch at this time.";
            }
            return null;
        }

        /// <summary>
        /// Hours need a known earning code, more than 0 and at most 24 hours, outside an approved period.
        /// </summary>
        public static string RefuseHours(decimal total, bool knownEarningCode, bool locked)
        {
            if (!knownEarningCode)
            {
                return "Unknown earning code.";
            }
            if (total <= 0 || total > 24)
            {
                return "Hours must be more than 0 and at most 24.";
            }
            return locked ? Locked : null;
        }

        /// <summary>
        /// An exception is acknowledged once, with one of the policy's reason codes.
        /// </summary>
        public static string RefuseAcknowledgement(IEnumerable<string> reasonCodeIds, string reasonCodeId, bool acknowledged)
        {
            if (acknowledged)
            {
                return "This exception is already acknowledged.";
            }
            return reasonCodeIds.Any(id => string.Equals(id, reasonCodeId, StringComparison.OrdinalIgnoreCase)) ? null : "Choose a reason code.";
        }
    }

    /// <summary>
    /// A request body's fields (Requests.ReadFieldsAsync), read as the app's models send them.
    /// </summary>
    public class Body
    {
        readonly Dictionary<string, string> _fields;

        public Body(Dictionary<string, string> fields)
        {
            _fields = fields;
        }

        public string Text(string name) => _fields.Field(name);
        public int Int(string name) => _fields.IntField(name);
        public long Long(string name) => long.TryParse(Text(name), out var value) ? value : 0;
        public bool Bool(string name) => string.Equals(Text(name), "true", StringComparison.OrdinalIgnoreCase);
        public Guid Guid(string name) => System.Guid.TryParse(Text(name), out var value) ? value : System.Guid.Empty;
        public decimal Decimal(string name) => decimal.TryParse(Text(name), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : 0;
        public DateTime Date(string name) => DateTime.TryParse(Text(name), CultureInfo.InvariantCulture, DateTimeStyles.None, out var value) ? value : default;
    }

    public class HourRecord
    {
        public string HourId { get; set; }
        public DateTime Date { get; set; }
        public decimal Total { get; set; }
        public string EarningCodeUid { get; set; }
        public long DepartmentUid { get; set; }
    }

    public class ExceptionRecord
    {
        public Guid Id { get; set; }
        public int ClientId { get; set; }
        public long EmployeeUid { get; set; }
        public DateTime Date { get; set; }
        public string Exception { get; set; }
        public bool IsCritical { get; set; }
    }

    public class Acknowledgement
    {
        public Guid ReasonCategoryId { get; set; }
        public string Note { get; set; }
    }

    public class ManagerSeed
    {
        public List<SeedUser> Users { get; set; } = new List<SeedUser>();
        public List<SeedPerson> Directory { get; set; } = new List<SeedPerson>();
        public List<TimeOffEmployee> TimeOff { get; set; } = new List<TimeOffEmployee>();
        public List<SeedPunch> Punches { get; set; } = new List<SeedPunch>();
        public List<SeedMissedPunch> MissedPunches { get; set; } = new List<SeedMissedPunch>();
        public Guid ExceptionPolicyId { get; set; }
        public List<SeedReasonCode> ReasonCodes { get; set; } = new List<SeedReasonCode>();
        public List<SeedEarningCode> EarningCodes { get; set; } = new List<SeedEarningCode>();
    }

    public class SeedMissedPunch : SeedPunch
    {
        public string Note { get; set; }
    }

    public class SeedReasonCode
    {
        [System.Text.Json.Serialization.JsonPropertyName("id")] public string Id { get; set; }
        [System.Text.Json.Serialization.JsonPropertyName("name")] public string Name { get; set; }
    }

    public class SeedEarningCode
    {
        [System.Text.Json.Serialization.JsonPropertyName("clientEarningCodeUid")] public string ClientEarningCodeUid { get; set; }
        [System.Text.Json.Serialization.JsonPropertyName("earningCode")] public string EarningCode { get; set; }
        [System.Text.Json.Serialization.JsonPropertyName("clientEarningDescription")] public string ClientEarningDescription { get; set; }
        [System.Text.Json.Serialization.JsonPropertyName("payCategory")] public string PayCategory { get; set; }
    }

    public partial class Store
    {
        /// <summary>
        /// The store of the server started last, for tests running it in-process.
        /// </summary>
        public static Store ManagerStore { get; private set; }

        public ManagerSeed ManagerSeed { get; private set; }

        /// <summary>
        /// Pay periods approved by a manager (each is in TimeCardApprovals too, so the employee sees it).
        /// </summary>
        public List<TimeCardApproval> ManagerApprovals { get; } = new List<TimeCardApproval>();

        public Dictionary<Guid, Acknowledgement> Acknowledged { get; } = new Dictionary<Guid, Acknowledgement>();

        /// <summary>
        /// The direction ("In" or "Out") of seeded missed-punch requests, by punch id.
        /// </summary>
        public Dictionary<Guid, string> MissedPunchStatus { get; } = new Dictionary<Guid, string>();

        /// <summary>
        /// Hours a manager added, keyed by "client/employee".
        /// </summary>
        public Dictionary<string, List<HourRecord>> Hours { get; } = new Dictionary<string, List<HourRecord>>();

        public List<HourRecord> HoursOf(int clientId, long employeeUid)
        {
            var key = clientId + "/" + employeeUid;
            if (!Hours.TryGetValue(key, out var hours))
            {
                Hours[key] = hours = new List<HourRecord>();
            }
            return hours;
        }

        /// <summary>
        /// Whether the employee reports to the signed-in user, directly or through others.
        /// </summary>
        public bool Manages(Session session, long employeeUid)
        {
            var seen = new HashSet<long>();
            var person = People.Directory.FirstOrDefault(e => e.ClientId == session.ClientId && e.EmployeeUid == employeeUid);
            while (person != null && person.ManagerUid != 0 && seen.Add(person.EmployeeUid))
            {
                if (person.ManagerUid == session.EmployeeUid)
                {
                    return true;
                }
                person = People.Directory.FirstOrDefault(e => e.ClientId == session.ClientId && e.EmployeeUid == person.ManagerUid);
            }
            return false;
        }

        /// <summary>
        /// Whether a time falls in a pay period a manager approved for the employee.
        /// </summary>
        public bool IsLocked(int clientId, long employeeUid, DateTime time)
        {
            var start = TimeCards.PeriodOf(time.Date).Start;
            return ManagerApprovals.Any(a => a.ClientId == clientId && a.EmployeeUid == employeeUid && a.PeriodStart == start);
        }

        public IEnumerable<ExceptionRecord> ExceptionsOfTeam(Session session)
        {
            return Punches.Keys.Select(k => k.Split('/')).Where(k => int.Parse(k[0]) == session.ClientId && Manages(session, long.Parse(k[1])))
                .SelectMany(k => ExceptionsOf(int.Parse(k[0]), long.Parse(k[1])));
        }

        /// <summary>
        /// The exceptions of an employee's punches (critical), and against the employee's shifts
        /// (non-critical), each with an id that stays the same while the exception does (from the
        /// employee, the day and the kind).
        /// </summary>
        public IEnumerable<ExceptionRecord> ExceptionsOf(int clientId, long employeeUid)
        {
            var card = PunchRules.Card(PunchesOf(clientId, employeeUid), DateTime.Now, TimeCards.MaxShiftHours);
            var employee = TimeOff.Find(clientId, employeeUid);
            return card.Exceptions.Concat(PunchRules.ScheduleExceptions(card, date => TimeOffBook.Shifts(employee, date))).Select(x => new ExceptionRecord
            {
                Id = new Guid(MD5.HashData(Encoding.UTF8.GetBytes(clientId + "/" + employeeUid + "/" + x.Date.ToString("yyyy-MM-dd") + "/" + x.Exception))),
                ClientId = clientId, EmployeeUid = employeeUid, Date = x.Date, Exception = x.Exception, IsCritical = x.IsCritical,
            });
        }

        /// <summary>
        /// Reads the area's seed: the manager's further reports (users, directory entries, time
        /// off, punches and missed-punch requests, days ago so they stay around today), the
        /// exception reason codes and the client's earning codes.
        /// </summary>
        public void LoadManager(string path)
        {
            var seed = JsonSerializer.Deserialize<ManagerSeed>(File.ReadAllText(path), Json);
            var today = DateTime.Now.Date;
            ManagerStore = this;
            lock (Sync)
            {
                ManagerSeed = seed;
                Seed.Users.AddRange(seed.Users);
                People.Directory.AddRange(seed.Directory);
                TimeOff.Employees.AddRange(new TimeOffBook(new TimeOffSeed { Employees = seed.TimeOff }, today).Employees);
                foreach (var punch in seed.Punches)
                {
                    PunchesOf(punch.ClientId, punch.EmployeeUid).Add(new PunchRecord
                    {
                        PunchId = Guid.NewGuid(), Time = today.AddDays(-punch.DaysAgo).Add(TimeSpan.Parse(punch.Time, CultureInfo.InvariantCulture)),
                        Status = punch.Status, Activity = "Work", Source = "Seed", DepartmentId = punch.DepartmentId,
                    });
                }
                foreach (var missed in seed.MissedPunches)
                {
                    var punch = new PunchRecord
                    {
                        PunchId = Guid.NewGuid(), Time = today.AddDays(-missed.DaysAgo).Add(TimeSpan.Parse(missed.Time, CultureInfo.InvariantCulture)),
                        Status = "Pending", Activity = "Work", Source = "MissedPunch", Note = missed.Note, Submitted = today,
                    };
                    MissedPunchStatus[punch.PunchId] = missed.Status;
                    MissedPunchRequests.Add(new MissedPunchRequest { ClientId = missed.ClientId, EmployeeUid = missed.EmployeeUid, Punch = punch });
                }
            }
        }
    }
}
