// Stand-in for the app's payroll API (mobilepayrollservice: pay stubs, year to date, next pay date, pay documents), the step-up check before tax documents and the earned-wage link.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// Pay stubs follow each seeded employee's pay schedule back from today: the newest check a few
    /// days ago (never before January 1), then one every period. Amounts are worked out from the
    /// seeded rate, hours, tax and deduction rates; year to date sums the year's stubs up to a
    /// check date. Documents are small PDFs made from the same figures. Tax documents open only
    /// after the session passed the step-up check (last four SSN digits); too many wrong answers
    /// lock the check.
    /// </summary>
    public static class PayArea
    {
        const string Pay = "/mobilepayrollservice/api/v3";
        const string Infra = "/mobileinfrastructureservice/api";
        static readonly CultureInfo EnUs = new CultureInfo("en-US");

        public static void MapPay(this WebApplication app, Store store)
        {
            var seed = JsonSerializer.Deserialize<PaySeed>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.pay.json")), Store.Json);
            store.Pay = seed;
            foreach (var profile in seed.AccessProfiles)
            {
                if (store.Seed.AccessProfiles.TryGetValue(profile.Key, out var flags))
                {
                    foreach (var flag in profile.Value)
                    {
                        flags[flag.Key] = flag.Value;
                    }
                }
            }

            app.MapGet(Pay + "/NextPayDate/clients/{clientId}/employees/{empUid}", (HttpRequest request, int clientId, long empUid) =>
            {
                if (!Allowed(store, request, clientId, empUid, out var employee))
                {
                    return Requests.Unauthorized();
                }
                if (employee == null)
                {
                    return Results.Json<object>(null, Store.Json);
                }
                var check = NewestCheckDate(employee).AddDays(employee.PeriodDays);
                return Results.Json(new NextPayDateReply
                {
                    CheckDate = check,
                    PeriodEndDate = PeriodEnd(check),
                    PeriodStartDate = PeriodEnd(check).AddDays(1 - employee.PeriodDays),
                }, Store.Json);
            });

            app.MapGet(Pay + "/paydetails/clients/{clientId}/employees/{empUid}/paystubs", (HttpRequest request, int clientId, long empUid) =>
            {
                if (!Allowed(store, request, clientId, empUid, out var employee))
                {
                    return Requests.Unauthorized();
                }
                var from = ParseDate(request.Query("startDate")) ?? DateTime.MinValue;
                var to = ParseDate(request.Query("endDate")) ?? DateTime.MaxValue;
                var stubs = Stubs(employee, empUid).Where(s => s.CheckDate >= from && s.CheckDate <= to)
                                                    .Select(s => s.Summary()).ToList();
                return Results.Json(stubs, Store.Json);
            });

            app.MapGet(Pay + "/paydetails/clients/{clientId}/employees/{empUid}/paystubs/{payStubUid}", (HttpRequest request, int clientId, long empUid, Guid payStubUid) =>
            {
                if (!Allowed(store, request, clientId, empUid, out var employee))
                {
                    return Requests.Unauthorized();
                }
                var stub = Stubs(employee, empUid).FirstOrDefault(s => s.Id == payStubUid);
                return stub == null ? Requests.Message(404, "The pay stub was not found.") : Results.Json(stub.Detail(), Store.Json);
            });

            app.MapGet(Pay + "/paydetails/clients/{clientId}/employees/{empUid}/yeartodate", (HttpRequest request, int clientId, long empUid) =>
            {
                if (!Allowed(store, request, clientId, empUid, out var employee))
                {
                    return Requests.Unauthorized();
                }
                var checkDate = ParseDate(request.Query("checkDate"));
                if (checkDate == null)
                {
                    return Requests.BadRequest("invalid_request", "checkDate is required.");
                }
                var year = Stubs(employee, empUid).Where(s => s.CheckDate.Year == checkDate.Value.Year && s.CheckDate <= checkDate.Value).ToList();
                return Results.Json(YearToDate(year, checkDate.Value), Store.Json);
            });

            app.MapGet(Pay + "/paydocuments/clients/{clientId}/employees/{empUid}/paystubdocument", (HttpRequest request, int clientId, long empUid) =>
            {
                if (!Allowed(store, request, clientId, empUid, out var employee))
                {
                    return Requests.Unauthorized();
                }
                var checkDate = ParseDate(request.Query("checkDate"));
                var processDate = ParseDate(request.Query("processDate"));
                var stub = Stubs(employee, empUid).FirstOrDefault(s => s.CheckDate == checkDate && (processDate == null || s.ProcessDate == processDate));
                return stub == null ? Requests.Message(404, "No pay stub document for that check.") : Results.Json(Document(request, clientId, stub), Store.Json);
            });

            app.MapGet(Pay + "/paydocuments/clients/{clientId}/employees/{empUid}/allpaystubdocuments", (HttpRequest request, int clientId, long empUid) =>
            {
                if (!Allowed(store, request, clientId, empUid, out var employee))
                {
                    return Requests.Unauthorized();
                }
                var from = ParseDate(request.Query("currentDate")) ?? DateTime.MinValue;
                var documents = Stubs(employee, empUid).Where(s => s.CheckDate >= from).Select(s => Document(request, clientId, s)).ToList();
                return Results.Json(documents, Store.Json);
            });

            app.MapGet(Pay + "/paydocuments/clients/{clientId}/employees/{empUid}/taxdocuments", (HttpRequest request, int clientId, long empUid) =>
            {
                if (!Allowed(store, request, clientId, empUid, out var employee))
                {
                    return Requests.Unauthorized();
                }
                var documents = (employee?.TaxDocuments ?? new List<SeedTaxDocument>()).Select(t =>
                {
                    var year = DateTime.Today.Year - t.YearsAgo;
                    var name = $"{t.ReportType}_{year}";
                    return new TaxDocumentReply
                    {
                        ReportType = t.ReportType,
                        FormattedDocumentName = $"{year} {t.ReportName}",
                        EmployeeUid = empUid,
                        Year = year,
                        UniqueId = name,
                        ClientId = clientId,
                        ReportName = t.ReportName,
                        ReportUid = name,
                        FileName = name + ".pdf",
                        DownloadUrl = FileUrl(request, clientId, empUid, name),
                        Created = new DateTime(year + 1, 1, 31),
                    };
                }).ToList();
                return Results.Json(documents, Store.Json);
            });

            // The PDF bytes. Pay stubs open for their employee; tax documents also need the step-up.
            app.MapGet(Pay + "/paydocuments/clients/{clientId}/employees/{empUid}/files/{name}", (HttpRequest request, int clientId, long empUid, string name) =>
            {
                if (!Allowed(store, request, clientId, empUid, out var employee) || employee == null)
                {
                    return Requests.Unauthorized();
                }
                var stub = Stubs(employee, empUid).FirstOrDefault(s => "PayStub_" + s.CheckDate.ToString("yyyyMMdd") == name);
                if (stub != null)
                {
                    return Results.Bytes(Pdf(stub.Lines()), "application/pdf");
                }
                var tax = employee.TaxDocuments.FirstOrDefault(t => $"{t.ReportType}_{DateTime.Today.Year - t.YearsAgo}" == name);
                if (tax == null)
                {
                    return Requests.Message(404, "The document was not found.");
                }
                if (!store.IsSteppedUp(store.FindSession(request)))
                {
                    return Requests.Message(403, "Verify your identity to open tax documents.");
                }
                var year = DateTime.Today.Year - tax.YearsAgo;
                var wages = Stubs(employee, empUid, new DateTime(year, 12, 31), 366 / employee.PeriodDays + 1).Where(s => s.CheckDate.Year == year).ToList();
                return Results.Bytes(Pdf(new[]
                {
                    $"{tax.ReportName} Wage and Tax Statement {year}",
                    $"Employee {empUid}, client {clientId}",
                    $"Wages: ${wages.Sum(s => s.Gross):N2}",
                    $"Federal income tax withheld: ${wages.Sum(s => s.Taxes.GetValueOrDefault("Federal Income Tax")):N2}",
                }), "application/pdf");
            });

            // "true" until this session passes the check; the body is the bare JSON word.
            app.MapGet(Infra + "/v2_1/StepupAuth/ShouldChallenge", (HttpRequest request) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                return Results.Text(store.IsSteppedUp(session) ? "false" : "true", "application/json");
            });

            // 1: verified, 2: wrong digits, 3: locked after too many wrong answers.
            app.MapPost(Infra + "/v2_1/StepupAuth/VerifyChallenge", async (HttpRequest request) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                var ssn = new string(((await Requests.ReadFieldsAsync(request)).Field("ssn") ?? "").Where(char.IsDigit).ToArray());
                var employee = store.Pay.Employees.FirstOrDefault(e => e.EmployeeUid == session.EmployeeUid);
                return Results.Json(store.VerifyStepUp(session, employee, ssn), Store.Json);
            });

            app.MapPost(Infra + "/v3/GetPayActivRedirectInformation", async (HttpRequest request) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                var access = store.AccessOf(session.User, session.ClientId);
                if (access == null || !access.GetValueOrDefault("HasPayActiv"))
                {
                    return Requests.Message(403, "Earned wage access is not offered to this employee.");
                }
                var fields = await Requests.ReadFieldsAsync(request);
                var employee = store.Pay.Employees.FirstOrDefault(e => e.EmployeeUid == session.EmployeeUid);
                // Half of the net pay earned since the last check, by days worked in the period.
                decimal balance = 0;
                if (employee != null)
                {
                    var last = Stubs(employee, session.EmployeeUid).First();
                    var days = Math.Min((DateTime.Today - last.CheckDate).Days, employee.PeriodDays);
                    balance = Math.Round(last.Net * days / employee.PeriodDays * store.Pay.PayActivShare, 2);
                }
                var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(12)).ToLowerInvariant();
                return Results.Json(new EarnedWagesReply
                {
                    ConnectLink = $"{store.Pay.PayActivUrl}?user={Uri.EscapeDataString(fields.Field("UniqueUserId") ?? "")}&employer={fields.IntField("EmployerID")}&token={token}",
                    Balance = balance,
                    Status = "Success",
                    Message = "",
                }, Store.Json);
            });
        }

        /// <summary>
        /// The session belongs to the employee at the client. employee is the employee's pay seed,
        /// null when none is seeded (no stubs, no documents).
        /// </summary>
        static bool Allowed(Store store, HttpRequest request, int clientId, long empUid, out SeedPayEmployee employee)
        {
            employee = null;
            var session = store.FindSession(request);
            if (session == null || session.ClientId != clientId || session.EmployeeUid != empUid)
            {
                return false;
            }
            employee = store.Pay.Employees.FirstOrDefault(e => e.EmployeeUid == empUid);
            return true;
        }

        static DateTime? ParseDate(string text)
        {
            var formats = new[] { "MM/dd/yyyy", "M/d/yyyy", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss" };
            return DateTime.TryParseExact(text, formats, EnUs, DateTimeStyles.None, out var date) ? date.Date : (DateTime?)null;
        }

        /// <summary>
        /// The newest check is newestCheckDaysAgo before today, but not before January 1, so the
        /// year always has a stub.
        /// </summary>
        internal static DateTime NewestCheckDate(SeedPayEmployee employee, DateTime? today = null)
        {
            var day = today ?? DateTime.Today;
            return day.AddDays(-Math.Min(employee.NewestCheckDaysAgo, day.DayOfYear - 1));
        }

        static DateTime PeriodEnd(DateTime checkDate) => checkDate.AddDays(-5);

        /// <summary>
        /// The employee's stubs, newest first (the app pages through them by index: lower is later).
        /// </summary>
        static List<PayStub> Stubs(SeedPayEmployee employee, long empUid, DateTime? today = null, int? count = null)
        {
            var stubs = new List<PayStub>();
            if (employee == null)
            {
                return stubs;
            }
            var newest = NewestCheckDate(employee, today);
            for (var i = 0; i < (count ?? employee.StubCount); i++)
            {
                var check = newest.AddDays(-i * employee.PeriodDays);
                var overtimeHours = employee.OvertimeHours.Count == 0 ? 0 : employee.OvertimeHours[i % employee.OvertimeHours.Count];
                var stub = new PayStub
                {
                    Id = StubId(empUid, check),
                    EmployeeUid = empUid,
                    CheckNumber = 100000 + (int)(check - new DateTime(2000, 1, 1)).TotalDays,
                    CheckDate = check,
                    ProcessDate = check.AddDays(-2),
                    PeriodEnd = PeriodEnd(check),
                    PeriodStart = PeriodEnd(check).AddDays(1 - employee.PeriodDays),
                };
                stub.Earnings.Add(new PayLine("Regular", employee.HourlyRate, employee.RegularHours, Math.Round(employee.HourlyRate * employee.RegularHours, 2)));
                if (overtimeHours > 0)
                {
                    var overtimeRate = Math.Round(employee.HourlyRate * 1.5m, 2);
                    stub.Earnings.Add(new PayLine("Overtime", overtimeRate, overtimeHours, Math.Round(overtimeRate * overtimeHours, 2)));
                }
                foreach (var tax in employee.TaxRates)
                {
                    stub.Taxes[tax.Key] = Math.Round(stub.Gross * tax.Value, 2);
                }
                foreach (var deduction in employee.DeductionRates)
                {
                    stub.Deductions[deduction.Key] = Math.Round(stub.Gross * deduction.Value, 2);
                }
                foreach (var deduction in employee.DeductionAmounts)
                {
                    stub.Deductions[deduction.Key] = deduction.Value;
                }
                foreach (var deposit in employee.PartialDeposits)
                {
                    stub.PartialDeposits[deposit.Key] = deposit.Value;
                }
                foreach (var accrual in employee.AccrualHours)
                {
                    stub.Accruals.Add(new PayLine(accrual.Key, null, accrual.Value, null));
                }
                stubs.Add(stub);
            }
            return stubs;
        }

        static Guid StubId(long empUid, DateTime checkDate)
        {
            return new Guid(MD5.HashData(Encoding.UTF8.GetBytes($"paystub/{empUid}/{checkDate:yyyyMMdd}")));
        }

        /// <summary>
        /// The year's stubs summed: earnings by code (hours and amounts), taxes, deductions,
        /// deposits and accruals by name.
        /// </summary>
        static PayDetailReply YearToDate(List<PayStub> stubs, DateTime checkDate)
        {
            PayLine Sum(string code, IEnumerable<PayLine> lines) => new PayLine(code, null, lines.Sum(l => l.Hours ?? 0), lines.Sum(l => l.Amount ?? 0));
            Dictionary<string, decimal> SumByName(Func<PayStub, Dictionary<string, decimal>> pick) =>
                stubs.SelectMany(pick).GroupBy(p => p.Key).ToDictionary(g => g.Key, g => g.Sum(p => p.Value));

            var earnings = stubs.SelectMany(s => s.Earnings).GroupBy(l => l.Code).Select(g => Sum(g.Key, g)).ToList();
            var taxes = SumByName(s => s.Taxes);
            var deductions = SumByName(s => s.Deductions);
            return new PayDetailReply
            {
                CheckDate = checkDate,
                NetWages = stubs.Sum(s => s.Net),
                NetPay = stubs.Sum(s => s.NetDeposit),
                RegularPay = earnings.FirstOrDefault(e => e.Code == "Regular"),
                TotalPay = Sum("Total", stubs.SelectMany(s => s.Earnings)),
                TotalEarningsAmount = stubs.Sum(s => s.Gross),
                OtherEarnings = earnings,
                Accruals = stubs.SelectMany(s => s.Accruals).GroupBy(l => l.Code).Select(g => new PayLine(g.Key, null, g.Sum(l => l.Hours ?? 0), null)).ToList(),
                TotalDeductionsAmount = deductions.Values.Sum(),
                Deductions = deductions,
                TotalTaxesAmount = taxes.Values.Sum(),
                Taxes = taxes,
                PartialDeposits = SumByName(s => s.PartialDeposits),
            };
        }

        static PayStubDocumentReply Document(HttpRequest request, int clientId, PayStub stub)
        {
            var name = "PayStub_" + stub.CheckDate.ToString("yyyyMMdd");
            return new PayStubDocumentReply
            {
                EmployeeUid = stub.EmployeeUid,
                PayrollUid = stub.CheckNumber,
                CheckDate = stub.CheckDate,
                ProcessDate = stub.ProcessDate,
                UniqueId = stub.Id.ToString(),
                ClientId = clientId,
                ReportName = "Pay Stub",
                ReportUid = name,
                FileName = name + ".pdf",
                DownloadUrl = FileUrl(request, clientId, stub.EmployeeUid, name),
                Created = stub.ProcessDate,
            };
        }

        static string FileUrl(HttpRequest request, int clientId, long empUid, string name)
        {
            return $"{request.BaseUrl()}{Pay}/paydocuments/clients/{clientId}/employees/{empUid}/files/{name}";
        }

        /// <summary>
        /// A one-page PDF (Helvetica, one text line each).
        /// </summary>
        static byte[] Pdf(IEnumerable<string> lines)
        {
            var content = new StringBuilder("BT /F1 12 Tf 50 740 Td 18 TL\n");
            foreach (var line in lines)
            {
                content.Append('(').Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
            }
            content.Append("ET");
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                $"<< /Length {content.Length} >>\nstream\n{content}\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            var xref = pdf.Length;
            pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
            foreach (var offset in offsets)
            {
                pdf.Append($"{offset:D10} 00000 n \n");
            }
            pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }
    }

    public partial class Store
    {
        public PaySeed Pay { get; set; }

        readonly HashSet<string> _steppedUp = new HashSet<string>();
        readonly Dictionary<string, int> _ssnFailures = new Dictionary<string, int>();

        /// <summary>
        /// A sign-in that passed the step-up keeps it for its access tokens (refreshes included).
        /// </summary>
        public bool IsSteppedUp(Session session)
        {
            lock (Sync)
            {
                return session != null && _steppedUp.Contains(session.Grant.RefreshToken);
            }
        }

        /// <summary>
        /// 1 when the digits end in the employee's last four (the failures are forgotten), 2 when
        /// not, 3 once the sign-in has failed Pay.MaxSsnAttempts times (and from then on; the app
        /// then signs out).
        /// </summary>
        public int VerifyStepUp(Session session, SeedPayEmployee employee, string digits)
        {
            lock (Sync)
            {
                var signIn = session.Grant.RefreshToken;
                _ssnFailures.TryGetValue(signIn, out var failures);
                if (failures >= Pay.MaxSsnAttempts)
                {
                    return 3;
                }
                if (employee != null && digits.Length >= 4 && digits.EndsWith(employee.SsnLastFour))
                {
                    _ssnFailures.Remove(signIn);
                    _steppedUp.Add(signIn);
                    return 1;
                }
                _ssnFailures[signIn] = ++failures;
                return failures >= Pay.MaxSsnAttempts ? 3 : 2;
            }
        }
    }

    /// <summary>
    /// One computed pay stub.
    /// </summary>
    public class PayStub
    {
        public Guid Id { get; set; }
        public long EmployeeUid { get; set; }
        public int CheckNumber { get; set; }
        public DateTime CheckDate { get; set; }
        public DateTime ProcessDate { get; set; }
        public DateTime PeriodStart { get; set; }
        public DateTime PeriodEnd { get; set; }
        public List<PayLine> Earnings { get; } = new List<PayLine>();
        public Dictionary<string, decimal> Taxes { get; } = new Dictionary<string, decimal>();
        public Dictionary<string, decimal> Deductions { get; } = new Dictionary<string, decimal>();
        public Dictionary<string, decimal> PartialDeposits { get; } = new Dictionary<string, decimal>();
        public List<PayLine> Accruals { get; } = new List<PayLine>();

        public decimal Gross => Earnings.Sum(e => e.Amount ?? 0);

        /// <summary>
        /// Take-home pay: gross less taxes and deductions.
        /// </summary>
        public decimal Net => Gross - Taxes.Values.Sum() - Deductions.Values.Sum();

        /// <summary>
        /// What the check pays after the partial deposits went to their accounts.
        /// </summary>
        public decimal NetDeposit => Net - PartialDeposits.Values.Sum();

        public PayStubReply Summary() => new PayStubReply
        {
            Id = Id,
            CheckNumber = CheckNumber,
            CheckDate = CheckDate,
            CheckType = "Regular",
            NetAmount = NetDeposit,
            EmpUid = EmployeeUid,
            GrossAmount = Gross,
            ProcessDate = ProcessDate,
            FromPayPeriod = PeriodStart,
            ToPayPeriod = PeriodEnd,
        };

        public PayDetailReply Detail() => new PayDetailReply
        {
            CheckDate = CheckDate,
            NetWages = Net,
            NetPay = NetDeposit,
            RegularPay = Earnings.FirstOrDefault(e => e.Code == "Regular"),
            TotalPay = new PayLine("Total", null, Earnings.Sum(e => e.Hours ?? 0), Gross),
            TotalEarningsAmount = Gross,
            OtherEarnings = Earnings,
            Accruals = Accruals,
            TotalDeductionsAmount = Deductions.Values.Sum(),
            Deductions = Deductions,
            TotalTaxesAmount = Taxes.Values.Sum(),
            Taxes = Taxes,
            PartialDeposits = PartialDeposits,
        };

        public IEnumerable<string> Lines()
        {
            yield return $"Pay Stub - check {CheckNumber}, {CheckDate:MMM d, yyyy}";
            yield return $"Pay period {PeriodStart:MMM d, yyyy} - {PeriodEnd:MMM d, yyyy}";
            foreach (var earning in Earnings)
            {
                yield return $"{earning.Code}: {earning.Hours:0.##} h @ ${earning.Rate:N2} = ${earning.Amount:N2}";
            }
            yield return $"Gross pay: ${Gross:N2}";
            foreach (var tax in Taxes)
            {
                yield return $"{tax.Key}: ${tax.Value:N2}";
            }
            foreach (var deduction in Deductions)
            {
                yield return $"{deduction.Key}: ${deduction.Value:N2}";
            }
            yield return $"Net pay: ${Net:N2}";
        }
    }

    public class PayLine
    {
        public PayLine(string code, decimal? rate, decimal? hours, decimal? amount)
        {
            Code = code;
            Rate = rate;
            Hours = hours;
            Amount = amount;
        }

        [JsonPropertyName("code")]
        public string Code { get; set; }

        [JsonPropertyName("rate")]
        public decimal? Rate { get; set; }

        [JsonPropertyName("hours")]
        public decimal? Hours { get; set; }

        [JsonPropertyName("amount")]
        public decimal? Amount { get; set; }
    }

    public class PayStubReply
    {
        [JsonPropertyName("id")] public Guid Id { get; set; }
        [JsonPropertyName("checkNumber")] public int CheckNumber { get; set; }
        [JsonPropertyName("checkDate")] public DateTime CheckDate { get; set; }
        [JsonPropertyName("checkType")] public string CheckType { get; set; }
        [JsonPropertyName("netAmount")] public decimal NetAmount { get; set; }
        [JsonPropertyName("empUID")] public long EmpUid { get; set; }
        [JsonPropertyName("grossAmount")] public decimal GrossAmount { get; set; }
        [JsonPropertyName("processDate")] public DateTime ProcessDate { get; set; }
        [JsonPropertyName("isVoidPending")] public bool IsVoidPending { get; set; }
        [JsonPropertyName("fromPayPeriod")] public DateTime FromPayPeriod { get; set; }
        [JsonPropertyName("toPayPeriod")] public DateTime ToPayPeriod { get; set; }
    }

    public class PayDetailReply
    {
        [JsonPropertyName("checkDate")] public DateTime CheckDate { get; set; }
        [JsonPropertyName("netWages")] public decimal NetWages { get; set; }
        [JsonPropertyName("netPay")] public decimal NetPay { get; set; }
        [JsonPropertyName("regularPay")] public PayLine RegularPay { get; set; }
        [JsonPropertyName("totalPay")] public PayLine TotalPay { get; set; }
        [JsonPropertyName("totalEarningsAmount")] public decimal TotalEarningsAmount { get; set; }
        [JsonPropertyName("otherEarnings")] public List<PayLine> OtherEarnings { get; set; }
        [JsonPropertyName("accruals")] public List<PayLine> Accruals { get; set; }
        [JsonPropertyName("totalDeductionsAmount")] public decimal TotalDeductionsAmount { get; set; }
        [JsonPropertyName("deductions")] public Dictionary<string, decimal> Deductions { get; set; }
        [JsonPropertyName("totalTaxesAmount")] public decimal TotalTaxesAmount { get; set; }
        [JsonPropertyName("taxes")] public Dictionary<string, decimal> Taxes { get; set; }
        [JsonPropertyName("partialDeposits")] public Dictionary<string, decimal> PartialDeposits { get; set; }
    }

    public class NextPayDateReply
    {
        [JsonPropertyName("periodStartDate")] public DateTime PeriodStartDate { get; set; }
        [JsonPropertyName("periodEndDate")] public DateTime PeriodEndDate { get; set; }
        [JsonPropertyName("checkDate")] public DateTime CheckDate { get; set; }
    }

    public class PayStubDocumentReply
    {
        [JsonPropertyName("employeeUid")] public long EmployeeUid { get; set; }
        [JsonPropertyName("payrollUid")] public long PayrollUid { get; set; }
        [JsonPropertyName("checkDate")] public DateTime CheckDate { get; set; }
        [JsonPropertyName("processDate")] public DateTime ProcessDate { get; set; }
        [JsonPropertyName("uniqueId")] public string UniqueId { get; set; }
        [JsonPropertyName("clientId")] public long ClientId { get; set; }
        [JsonPropertyName("reportName")] public string ReportName { get; set; }
        [JsonPropertyName("reportUid")] public string ReportUid { get; set; }
        [JsonPropertyName("fileName")] public string FileName { get; set; }
        [JsonPropertyName("downloadUrl")] public string DownloadUrl { get; set; }
        [JsonPropertyName("created")] public DateTime Created { get; set; }
    }

    public class TaxDocumentReply
    {
        [JsonPropertyName("reportType")] public string ReportType { get; set; }
        [JsonPropertyName("formattedDocumentName")] public string FormattedDocumentName { get; set; }
        [JsonPropertyName("employeeUid")] public long EmployeeUid { get; set; }
        [JsonPropertyName("year")] public int Year { get; set; }
        [JsonPropertyName("uniqueId")] public string UniqueId { get; set; }
        [JsonPropertyName("clientId")] public int ClientId { get; set; }
        [JsonPropertyName("reportName")] public string ReportName { get; set; }
        [JsonPropertyName("reportUid")] public string ReportUid { get; set; }
        [JsonPropertyName("fileName")] public string FileName { get; set; }
        [JsonPropertyName("downloadUrl")] public string DownloadUrl { get; set; }
        [JsonPropertyName("created")] public DateTime Created { get; set; }
    }

    public class EarnedWagesReply
    {
        public string ConnectLink { get; set; }
        public decimal Balance { get; set; }
        public string Status { get; set; }
        public string Message { get; set; }
    }

    public class PaySeed
    {
        /// <summary>
        /// Flags added to the named access profiles of seed.json.
        /// </summary>
        public Dictionary<string, Dictionary<string, bool>> AccessProfiles { get; set; } = new Dictionary<string, Dictionary<string, bool>>();
        public string PayActivUrl { get; set; }

        /// <summary>
        /// Share of the net pay earned since the last check that can be drawn early.
        /// </summary>
        public decimal PayActivShare { get; set; }
        public int MaxSsnAttempts { get; set; } = 3;
        public List<SeedPayEmployee> Employees { get; set; } = new List<SeedPayEmployee>();
    }

    public class SeedPayEmployee
    {
        public long EmployeeUid { get; set; }
        public string SsnLastFour { get; set; }
        public int PeriodDays { get; set; }
        public int NewestCheckDaysAgo { get; set; }
        public int StubCount { get; set; }
        public decimal HourlyRate { get; set; }
        public decimal RegularHours { get; set; }

        /// <summary>
        /// Overtime hours of the newest stub, the one before and so on, repeating.
        /// </summary>
        public List<decimal> OvertimeHours { get; set; } = new List<decimal>();
        public Dictionary<string, decimal> TaxRates { get; set; } = new Dictionary<string, decimal>();
        public Dictionary<string, decimal> DeductionRates { get; set; } = new Dictionary<string, decimal>();
        public Dictionary<string, decimal> DeductionAmounts { get; set; } = new Dictionary<string, decimal>();
        public Dictionary<string, decimal> PartialDeposits { get; set; } = new Dictionary<string, decimal>();
        public Dictionary<string, decimal> AccrualHours { get; set; } = new Dictionary<string, decimal>();
        public List<SeedTaxDocument> TaxDocuments { get; set; } = new List<SeedTaxDocument>();
    }

    public class SeedTaxDocument
    {
        public int YearsAgo { get; set; }
        public string ReportType { get; set; }
        public string ReportName { get; set; }
    }
}
