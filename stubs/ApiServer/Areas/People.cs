// Stand-in for the app's HR API (mobilehrservice): benefit elections, the company directory, colleague profiles and a manager's people.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// Serves seed.people.json: an employee's benefit elections (current when in effect today, with
    /// totals per pay period), a directory of the client's employees in pages sorted by last name,
    /// name search, profiles, and a manager's direct reports or all people with an employee search.
    /// </summary>
    public static class PeopleArea
    {
        const string Hr = "/mobilehrservice/api";

        public static void MapPeople(this WebApplication app, Store store)
        {
            var people = JsonSerializer.Deserialize<PeopleSeed>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.people.json")), Store.Json);
            store.People = people;

            app.MapGet(Hr + "/v2/clients/{clientId}/employees/{employeeUid}/benefitElectionSummaries", (HttpRequest request, int clientId, long employeeUid) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                if (!IsSelf(session, clientId, employeeUid))
                {
                    return Requests.Message(403, "The user may only see their own benefits.");
                }
                var elections = people.ElectionsOf(clientId, employeeUid).Select(e => e.Summary(DateTime.Today)).ToList();
                return Results.Json(new BenefitsSummaryReply
                {
                    BenefitList = elections,
                    EmployeeTotalCurrentDeductionAmount = Total(elections, true),
                    EmployeeTotalUpcomingDeductionAmount = Total(elections, false),
                }, Store.Json);
            });

            app.MapGet(Hr + "/v2/clients/{clientId}/employees/{employeeUid}/benefitElections/{benefitElectionId}", (HttpRequest request, int clientId, long employeeUid, string benefitElectionId) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                if (!IsSelf(session, clientId, employeeUid))
                {
                    return Requests.Message(403, "The user may only see their own benefits.");
                }
                var election = people.ElectionsOf(clientId, employeeUid).FirstOrDefault(e => e.BenefitElectionId == benefitElectionId);
                if (election == null || election.IsWaivedBenefit)
                {
                    return Requests.Message(404, "No such benefit election.");
                }
                return Results.Json(election.Details(), Store.Json);
            });

            app.MapGet(Hr + "/v1/company/{companyId}/getdirectoryconfiguration", (HttpRequest request, int companyId) =>
            {
                if (store.FindSession(request) == null)
                {
                    return Requests.Unauthorized();
                }
                return Results.Json(new DirectoryConfigurationReply
                {
                    Fields = people.DirectoryFields.Select(f => new DirectoryFieldReply { CompanyId = companyId, FieldId = f.FieldId, FieldName = f.FieldName, IsEnabled = f.IsEnabled }).ToList(),
                }, Store.Json);
            });

            app.MapGet(Hr + "/v1/company/{companyId}/employees/getcompanydirectory", (HttpRequest request, int companyId) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                int.TryParse(request.Query("pageNumber"), out var page);
                lock (Store.DirectoryPagesServed)
                {
                    Store.DirectoryPagesServed.Add(page);
                }
                var employees = Page(people.InCompany(store, companyId), page, people.DirectoryPageSize)
                    .Select(e => e.DirectoryRow())
                    .ToList();
                return Results.Json(new DirectoryReply { ProfilePictureKey = store.Seed.PictureKey, Employees = employees }, Store.Json);
            });

            app.MapGet(Hr + "/v1/company/{companyId}/search/{searchTerm}", (HttpRequest request, int companyId, string searchTerm) =>
            {
                if (store.FindSession(request) == null)
                {
                    return Requests.Unauthorized();
                }
                var found = people.InCompany(store, companyId)
                    .Where(e => e.Matches(searchTerm))
                    .Select(e => new DirectorySearchReply { Id = e.EmployeeId, EmployeeId = e.EmployeeId, Name = e.Name, JobTitle = e.JobTitle, ClientId = e.ClientId, EmployeeUid = e.EmployeeUid })
                    .ToList();
                return Results.Json(found, Store.Json);
            });

            app.MapGet(Hr + "/v1/employees/{employeeId}", (HttpRequest request, string employeeId) =>
            {
                if (store.FindSession(request) == null)
                {
                    return Requests.Unauthorized();
                }
                var employee = people.Directory.FirstOrDefault(e => e.EmployeeId == employeeId);
                if (employee == null)
                {
                    return Requests.Message(404, "No such employee.");
                }
                var manager = people.Directory.FirstOrDefault(e => e.ClientId == employee.ClientId && e.EmployeeUid == employee.ManagerUid);
                return Results.Json(employee.Profile(store.FindClient(employee.ClientId)?.CompanyId ?? 0, manager), Store.Json);
            });

            app.MapGet(Hr + "/v2/clients/{clientId}/employees/{employeeUid}/myteam", (HttpRequest request, int clientId, long employeeUid) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                if (!IsSelf(session, clientId, employeeUid) || !Allowed(store, session, "HasManageMyTeam"))
                {
                    return Requests.Message(403, "The user has no team to manage.");
                }
                int.TryParse(request.Query("page"), out var page);
                var team = people.Directory.Where(e => e.ClientId == clientId && e.ManagerUid == employeeUid).OrderBy(e => e.LastName).ThenBy(e => e.FirstName);
                return Results.Json(Page(team, page, people.TeamPageSize).Select(e => e.TeamRow(people.TenantOf(clientId))).ToList(), Store.Json);
            });

            app.MapGet(Hr + "/v2/clients/{clientId}/employees", (HttpRequest request, int clientId) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                if (session.ClientId != clientId || !Allowed(store, session, "HasManageEmployees"))
                {
                    return Requests.Message(403, "The user may not manage employees.");
                }
                int.TryParse(request.Query("page"), out var page);
                var everyone = people.Directory.Where(e => e.ClientId == clientId).OrderBy(e => e.LastName).ThenBy(e => e.FirstName);
                return Results.Json(Page(everyone, page, people.TeamPageSize).Select(e => e.TeamRow(people.TenantOf(clientId))).ToList(), Store.Json);
            });

            app.MapPost(Hr + "/v2/clients/{clientId}/tenants/{tenantId}/employeesearch", async (HttpRequest request, int clientId, string tenantId) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                if (session.ClientId != clientId || !string.Equals(people.TenantOf(clientId), tenantId, StringComparison.OrdinalIgnoreCase))
                {
                    return Requests.Message(404, "No such tenant.");
                }
                var term = (await Requests.ReadFieldsAsync(request)).Field("searchterm");
                // Managers of everyone search the whole client; managers of a team only their reports.
                var managesAll = Allowed(store, session, "HasManageEmployees");
                var found = people.Directory
                    .Where(e => e.ClientId == clientId && e.EmployeeUid != session.EmployeeUid)
                    .Where(e => managesAll || e.ManagerUid == session.EmployeeUid)
                    .Where(e => e.Matches(term))
                    .OrderBy(e => e.LastName).ThenBy(e => e.FirstName)
                    .Select(e => new TeamSearchReply { EmployeeUid = e.EmployeeUid, EmployeeName = e.Name })
                    .ToList();
                return Results.Json(found, Store.Json);
            });
        }

        static bool IsSelf(Session session, int clientId, long employeeUid)
        {
            return session.ClientId == clientId && session.EmployeeUid == employeeUid;
        }

        static bool Allowed(Store store, Session session, string flag)
        {
            var access = store.AccessOf(session.User, session.ClientId);
            return access != null && access.TryGetValue(flag, out var allowed) && allowed;
        }

        /// <summary>
        /// Page 1 is the first; a page past the end (or below 1) is empty.
        /// </summary>
        public static IEnumerable<T> Page<T>(IEnumerable<T> items, int page, int size)
        {
            return page < 1 ? Enumerable.Empty<T>() : items.Skip((page - 1) * size).Take(size);
        }

        /// <summary>
        /// The deductions per pay period of the elections in effect (current) or to come, waived ones left out.
        /// </summary>
        static double Total(List<ElectionReply> elections, bool current)
        {
            return Math.Round(elections.Where(e => e.IsCurrentElection == current && !e.IsWaivedBenefit).Sum(e => e.EmployeeDeductionAmount ?? 0), 2);
        }
    }

    public partial class Store
    {
        public PeopleSeed People { get; set; }

        /// <summary>
        /// Every directory page number asked for, in order, for tests running the server in-process.
        /// </summary>
        public static List<int> DirectoryPagesServed { get; } = new List<int>();
    }

    public class PeopleSeed
    {
        public int DirectoryPageSize { get; set; } = 5;
        public int TeamPageSize { get; set; } = 5;
        public Dictionary<string, string> Tenants { get; set; } = new Dictionary<string, string>();
        public List<SeedDirectoryField> DirectoryFields { get; set; } = new List<SeedDirectoryField>();
        public List<SeedPerson> Directory { get; set; } = new List<SeedPerson>();
        public List<SeedBenefits> Benefits { get; set; } = new List<SeedBenefits>();

        public string TenantOf(int clientId)
        {
            return Tenants.TryGetValue(clientId.ToString(CultureInfo.InvariantCulture), out var tenant) ? tenant : null;
        }

        public IEnumerable<SeedPerson> InCompany(Store store, int companyId)
        {
            return Directory.Where(e => store.FindClient(e.ClientId)?.CompanyId == companyId).OrderBy(e => e.LastName).ThenBy(e => e.FirstName);
        }

        public IEnumerable<SeedElection> ElectionsOf(int clientId, long employeeUid)
        {
            return Benefits.FirstOrDefault(b => b.ClientId == clientId && b.EmployeeUid == employeeUid)?.Elections ?? new List<SeedElection>();
        }
    }

    public class SeedDirectoryField
    {
        public int FieldId { get; set; }
        public string FieldName { get; set; }
        public bool IsEnabled { get; set; }
    }

    public class SeedPerson
    {
        public string EmployeeId { get; set; }
        public int ClientId { get; set; }
        public long EmployeeUid { get; set; }
        public int EmployeeNumber { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string JobTitle { get; set; }
        public string WorkPhone { get; set; }
        public string WorkPhoneNumberExtension { get; set; }
        public string WorkEmail { get; set; }
        public string DepartmentCode { get; set; }
        public string DepartmentDescription { get; set; }
        public string WorkLocation { get; set; }
        public long ManagerUid { get; set; }
        public DateTime? HireDate { get; set; }

        public string Name => FirstName + " " + LastName;

        /// <summary>
        /// A term matches the start of the first or last name or the full name, ignoring case, or
        /// equals the employee number.
        /// </summary>
        public bool Matches(string term)
        {
            term = (term ?? "").Trim();
            if (term.Length == 0)
            {
                return false;
            }
            if (int.TryParse(term, out var number))
            {
                return number == EmployeeNumber;
            }
            return FirstName.StartsWith(term, StringComparison.OrdinalIgnoreCase)
                || LastName.StartsWith(term, StringComparison.OrdinalIgnoreCase)
                || Name.StartsWith(term, StringComparison.OrdinalIgnoreCase);
        }

        public DirectoryRowReply DirectoryRow()
        {
            return new DirectoryRowReply
            {
                EmployeeId = EmployeeId, FirstName = FirstName, LastName = LastName, JobTitle = JobTitle,
                WorkPhone = WorkPhone, WorkPhoneNumberExtension = WorkPhoneNumberExtension, WorkEmail = WorkEmail,
                ClientId = ClientId, EmployeeUid = EmployeeUid,
            };
        }

        public ProfileReply Profile(int companyId, SeedPerson manager)
        {
            return new ProfileReply
            {
                Id = EmployeeId, ClientId = ClientId, EmployeeUid = EmployeeUid, FirstName = FirstName, LastName = LastName,
                ManagerId = manager?.EmployeeId, ManagerName = manager?.Name, WorkPhone = WorkPhone,
                WorkPhoneNumberExtension = WorkPhoneNumberExtension, WorkEmail = WorkEmail, EmploymentStatus = "Active",
                JobTitle = JobTitle, DepartmentCode = DepartmentCode, DepartmentDescription = DepartmentDescription,
                WorkLocation = WorkLocation, CompanyId = companyId,
            };
        }

        public TeamRowReply TeamRow(string tenantId)
        {
            return new TeamRowReply
            {
                Id = EmployeeId, TenantId = tenantId, EmployeeUid = EmployeeUid, ClientId = ClientId, EmployeeNumber = EmployeeNumber,
                Person = new PersonReply { FirstName = FirstName, LastName = LastName }, WorkEmail = WorkEmail, JobTitle = JobTitle, HireDate = HireDate,
            };
        }
    }

    public class SeedBenefits
    {
        public int ClientId { get; set; }
        public long EmployeeUid { get; set; }
        public List<SeedElection> Elections { get; set; } = new List<SeedElection>();
    }

    public class SeedElection
    {
        public string BenefitElectionId { get; set; }
        public string PlanType { get; set; }
        public string PlanName { get; set; }
        public string BenefitType { get; set; }
        public bool IsWaivedBenefit { get; set; }
        public double? EmployeeDeductionAmount { get; set; }
        public string ContributionType { get; set; }
        public double? EmployeePercent { get; set; }
        public DateTime EffectiveDate { get; set; }
        public string CoverageLevel { get; set; }
        public string CarrierPhone { get; set; }
        public List<ResourceReply> Resources { get; set; } = new List<ResourceReply>();
        public List<DependentReply> Dependents { get; set; } = new List<DependentReply>();
        public List<BeneficiaryReply> Beneficiaries { get; set; } = new List<BeneficiaryReply>();

        /// <summary>
        /// Current once its effective date has come.
        /// </summary>
        public ElectionReply Summary(DateTime today)
        {
            return new ElectionReply
            {
                BenefitElectionId = BenefitElectionId, IsWaivedBenefit = IsWaivedBenefit, IsCurrentElection = EffectiveDate.Date <= today,
                EmployeeDeductionAmount = EmployeeDeductionAmount, EffectiveDate = EffectiveDate, PlanType = PlanType, PlanName = PlanName,
                BenefitType = BenefitType, ContributionType = ContributionType, EmployeePercent = EmployeePercent,
            };
        }

        /// <summary>
        /// The rows the details page lists, the carrier's number as its ProviderPhoneNumber row.
        /// </summary>
        public BenefitDetailsReply Details()
        {
            var rows = new List<DetailRowReply>
            {
                new DetailRowReply { PropertyName = "Plan Type", PropertyValue = PlanType, PropertyNote = "" },
                new DetailRowReply { PropertyName = "Coverage Level", PropertyValue = CoverageLevel, PropertyNote = "" },
                new DetailRowReply { PropertyName = "Employee Deduction Amount", PropertyValue = (EmployeeDeductionAmount ?? 0).ToString("0.00", CultureInfo.InvariantCulture), PropertyNote = "Per pay period" },
                new DetailRowReply { PropertyName = "Effective Date", PropertyValue = EffectiveDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture), PropertyNote = "" },
                new DetailRowReply { PropertyName = "ProviderPhoneNumber", PropertyValue = CarrierPhone, PropertyNote = "" },
            };
            return new BenefitDetailsReply { BenefitDetailsListItem = rows, Dependents = Dependents, Beneficiaries = Beneficiaries, Resources = Resources };
        }
    }

    public class BenefitsSummaryReply
    {
        [JsonPropertyName("benefitList")]
        public List<ElectionReply> BenefitList { get; set; }

        [JsonPropertyName("employeeTotalCurrentDeductionAmount")]
        public double EmployeeTotalCurrentDeductionAmount { get; set; }

        [JsonPropertyName("employeeTotalUpcomingDeductionAmount")]
        public double EmployeeTotalUpcomingDeductionAmount { get; set; }
    }

    public class ElectionReply
    {
        [JsonPropertyName("benefitElectionId")] public string BenefitElectionId { get; set; }
        [JsonPropertyName("isWaivedBenefit")] public bool IsWaivedBenefit { get; set; }
        [JsonPropertyName("isCurrentElection")] public bool IsCurrentElection { get; set; }
        [JsonPropertyName("employeeDeductionAmount")] public double? EmployeeDeductionAmount { get; set; }
        [JsonPropertyName("effectiveDate")] public DateTime EffectiveDate { get; set; }
        [JsonPropertyName("planType")] public string PlanType { get; set; }
        [JsonPropertyName("planName")] public string PlanName { get; set; }
        [JsonPropertyName("benefitType")] public string BenefitType { get; set; }
        [JsonPropertyName("contributionType")] public string ContributionType { get; set; }
        [JsonPropertyName("employeePercent")] public double? EmployeePercent { get; set; }
    }

    public class BenefitDetailsReply
    {
        [JsonPropertyName("benefitDetailsListItem")] public List<DetailRowReply> BenefitDetailsListItem { get; set; }
        [JsonPropertyName("dependents")] public List<DependentReply> Dependents { get; set; }
        [JsonPropertyName("beneficiaries")] public List<BeneficiaryReply> Beneficiaries { get; set; }
        [JsonPropertyName("resources")] public List<ResourceReply> Resources { get; set; }
    }

    public class DetailRowReply
    {
        [JsonPropertyName("PropertyName")] public string PropertyName { get; set; }
        [JsonPropertyName("PropertyValue")] public string PropertyValue { get; set; }
        [JsonPropertyName("PropertyNote")] public string PropertyNote { get; set; }
    }

    public class DependentReply
    {
        [JsonPropertyName("firstName")] public string FirstName { get; set; }
        [JsonPropertyName("middleName")] public string MiddleName { get; set; }
        [JsonPropertyName("lastName")] public string LastName { get; set; }
        [JsonPropertyName("dateOfBirth")] public DateTime DateOfBirth { get; set; }
        [JsonPropertyName("relationship")] public string Relationship { get; set; }
        [JsonPropertyName("coverageEffectiveDate")] public DateTime CoverageEffectiveDate { get; set; }
    }

    public class BeneficiaryReply
    {
        [JsonPropertyName("firstName")] public string FirstName { get; set; }
        [JsonPropertyName("middleName")] public string MiddleName { get; set; }
        [JsonPropertyName("lastName")] public string LastName { get; set; }
        [JsonPropertyName("relationship")] public string Relationship { get; set; }
        [JsonPropertyName("beneficiaryType")] public string BeneficiaryType { get; set; }
        [JsonPropertyName("allocation")] public double Allocation { get; set; }
    }

    public class ResourceReply
    {
        [JsonPropertyName("resourceKey")] public long ResourceKey { get; set; }
        [JsonPropertyName("resourceName")] public string ResourceName { get; set; }
        [JsonPropertyName("url")] public string Url { get; set; }
        [JsonPropertyName("isResource")] public bool IsResource { get; set; }
    }

    public class DirectoryConfigurationReply
    {
        [JsonPropertyName("fields")] public List<DirectoryFieldReply> Fields { get; set; }
    }

    public class DirectoryFieldReply
    {
        [JsonPropertyName("companyId")] public int CompanyId { get; set; }
        [JsonPropertyName("fieldId")] public int FieldId { get; set; }
        [JsonPropertyName("isEnabled")] public bool IsEnabled { get; set; }
        [JsonPropertyName("fieldName")] public string FieldName { get; set; }
    }

    public class DirectoryReply
    {
        [JsonPropertyName("profilePictureKey")] public string ProfilePictureKey { get; set; }
        [JsonPropertyName("employees")] public List<DirectoryRowReply> Employees { get; set; }
    }

    public class DirectoryRowReply
    {
        [JsonPropertyName("EmployeeId")] public string EmployeeId { get; set; }
        [JsonPropertyName("firstName")] public string FirstName { get; set; }
        [JsonPropertyName("lastName")] public string LastName { get; set; }
        [JsonPropertyName("jobTitle")] public string JobTitle { get; set; }
        [JsonPropertyName("workPhone")] public string WorkPhone { get; set; }
        [JsonPropertyName("workPhoneNumberExtension")] public string WorkPhoneNumberExtension { get; set; }
        [JsonPropertyName("workEmail")] public string WorkEmail { get; set; }
        [JsonPropertyName("clientId")] public int ClientId { get; set; }
        [JsonPropertyName("employeeUid")] public long EmployeeUid { get; set; }
    }

    public class DirectorySearchReply
    {
        [JsonPropertyName("id")] public string Id { get; set; }
        [JsonPropertyName("employeeId")] public string EmployeeId { get; set; }
        [JsonPropertyName("name")] public string Name { get; set; }
        [JsonPropertyName("jobTitle")] public string JobTitle { get; set; }
        [JsonPropertyName("clientId")] public long ClientId { get; set; }
        [JsonPropertyName("employeeUid")] public long EmployeeUid { get; set; }
    }

    public class ProfileReply
    {
        [JsonPropertyName("id")] public string Id { get; set; }
        [JsonPropertyName("clientId")] public long ClientId { get; set; }
        [JsonPropertyName("employeeUid")] public long EmployeeUid { get; set; }
        [JsonPropertyName("firstName")] public string FirstName { get; set; }
        [JsonPropertyName("lastName")] public string LastName { get; set; }
        [JsonPropertyName("managerId")] public string ManagerId { get; set; }
        [JsonPropertyName("managerName")] public string ManagerName { get; set; }
        [JsonPropertyName("workPhone")] public string WorkPhone { get; set; }
        [JsonPropertyName("workPhoneNumberExtension")] public string WorkPhoneNumberExtension { get; set; }
        [JsonPropertyName("workEmail")] public string WorkEmail { get; set; }
        [JsonPropertyName("employmentStatus")] public string EmploymentStatus { get; set; }
        [JsonPropertyName("jobTitle")] public string JobTitle { get; set; }
        [JsonPropertyName("departmentCode")] public string DepartmentCode { get; set; }
        [JsonPropertyName("departmentDescription")] public string DepartmentDescription { get; set; }
        [JsonPropertyName("workLocation")] public string WorkLocation { get; set; }
        [JsonPropertyName("companyId")] public long CompanyId { get; set; }
    }

    public class TeamRowReply
    {
        [JsonPropertyName("id")] public string Id { get; set; }
        [JsonPropertyName("tenantId")] public string TenantId { get; set; }
        [JsonPropertyName("employeeUid")] public long EmployeeUid { get; set; }
        [JsonPropertyName("clientId")] public int ClientId { get; set; }
        [JsonPropertyName("employeeNumber")] public int EmployeeNumber { get; set; }
        [JsonPropertyName("person")] public PersonReply Person { get; set; }
        [JsonPropertyName("workEmail")] public string WorkEmail { get; set; }
        [JsonPropertyName("jobTitle")] public string JobTitle { get; set; }
        [JsonPropertyName("hiredate")] public DateTime? HireDate { get; set; }
    }

    public class PersonReply
    {
        [JsonPropertyName("firstName")] public string FirstName { get; set; }
        [JsonPropertyName("lastName")] public string LastName { get; set; }
    }

    public class TeamSearchReply
    {
        [JsonPropertyName("employeeUid")] public long EmployeeUid { get; set; }
        [JsonPropertyName("employeeName")] public string EmployeeName { get; set; }
    }
}
