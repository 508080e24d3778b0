// Stand-in for the app's own-profile API (mobilehrservice: profile with workflows, lookups, zip codes, pending changes, profile photo, emergency contacts, immunization records and antigen tests).
using System;
using System.Collections.Generic;
using System.Globalization;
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
    /// Each employee's profile, seeded from seed.profile.json or built from the user on first read.
    /// An edit by a user whose access starts a workflow (HasInitiatePersonalWorkflow,
    /// HasInitiateContactWorkflow) is kept as a pending change awaiting approval: the profile read
    /// names its checkpoint, the pending-changes read lists old and new values, and cancel
    /// withdraws it; other users' edits apply at once. Photos, emergency contacts, immunization
    /// records and antigen tests are stored as posted and served back.
    /// </summary>
    public static class ProfileArea
    {
        const string Hr = "/mobilehrservice/api";
        static readonly CultureInfo EnUs = new CultureInfo("en-US");

        /// <summary>
        /// The app's profile models name their JSON fields in camel case.
        /// </summary>
        static readonly JsonSerializerOptions Json = new JsonSerializerOptions(Store.Json) { PropertyNamingPolicy = JsonNamingPolicy.CamelCase };

        public static void MapProfile(this WebApplication app, Store store)
        {
            store.LoadProfiles(Path.Combine(AppContext.BaseDirectory, "seed.profile.json"));

            app.MapGet(Hr + "/v3/clients/{clientId:int}/employees/{employeeUid:long}/employeeprofile", (HttpRequest request, int clientId, long employeeUid) =>
            {
                if (!store.IsEmployee(request, clientId, employeeUid))
                {
                    return Requests.Unauthorized();
                }
                lock (store.Sync)
                {
                    var profile = store.ProfileOf(clientId, employeeUid);
                    return Results.Json(new
                    {
                        profile.JobTitle,
                        profile.HireDate,
                        profile.ReHireDate,
                        ProfilePicture = profile.Photo == null ? null : request.BaseUrl() + "/photos/" + profile.PhotoId + "/photo",
                        EmployeePersonalWorkflowModel = new { EmployeePersonal = new { Name = profile.Name.WithFullName() }, Workflow = new { CheckpointInstanceUid = profile.PendingPersonal?.Id } },
                        EmployeeContactWorkflowModel = new { EmployeeContact = profile.Contact, Workflow = new { CheckpointInstanceUid = profile.PendingContact?.Id } },
                    }, Json);
                }
            });

            app.MapGet(Hr + "/v2/clients/{clientId:int}/employees/{employeeUid:long}/ConstantLookup", (HttpRequest request, int clientId, long employeeUid) =>
            {
                if (!store.IsEmployee(request, clientId, employeeUid))
                {
                    return Requests.Unauthorized();
                }
                var seed = store.ProfileSeed;
                return Results.Json(new { PrefixList = new object[0], SuffixList = new object[0], CountryLookups = seed.Countries, StateLookups = seed.States }, Json);
            });

            app.MapGet(Hr + "/v2/clients/{clientId:int}/employees/{employeeUid:long}/zipcodes/{zipCode}", (HttpRequest request, int clientId, long employeeUid, string zipCode) =>
            {
                if (!store.IsEmployee(request, clientId, employeeUid))
                {
                    return Requests.Unauthorized();
                }
                var zip = store.ProfileSeed.ZipCodes.FirstOrDefault(z => z.Zip == zipCode.Replace("-", "").Substring(0, Math.Min(5, zipCode.Length)));
                return zip == null ? Requests.Message(404, "Unknown zip code.") : Results.Json(zip, Json);
            });

            app.MapPut(Hr + "/v2/employeepersonal", async (HttpRequest request) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                var posted = await JsonSerializer.DeserializeAsync<PersonalBody>(request.Body, Json);
                if (posted?.Name == null || string.IsNullOrWhiteSpace(posted.Name.FirstName) || string.IsNullOrWhiteSpace(posted.Name.LastName))
                {
                    return Requests.BadRequest("invalid_request", "First and last name are required.");
                }
                lock (store.Sync)
                {
                    var profile = store.ProfileOf(session.ClientId, session.EmployeeUid);
                    if (profile.PendingPersonal != null)
                    {
                        return Requests.Message(409, "A change of personal information is already awaiting approval.");
                    }
                    if (Flag(store, session, "HasInitiatePersonalWorkflow"))
                    {
                        profile.PendingPersonal = PendingChange.Of(PersonalItems(profile.Name, posted.Name), posted.Name, null);
                    }
                    else
                    {
                        profile.Name = posted.Name;
                    }
                }
                return Results.Json(true, Json);
            });

            app.MapPut(Hr + "/v2/employeecontact", async (HttpRequest request) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                var posted = await JsonSerializer.DeserializeAsync<ContactInfo>(request.Body, Json);
                if (posted == null || !ValidContact(posted))
                {
                    return Requests.BadRequest("invalid_request", "The contact information is not valid.");
                }
                lock (store.Sync)
                {
                    var profile = store.ProfileOf(session.ClientId, session.EmployeeUid);
                    if (profile.PendingContact != null)
                    {
                        return Requests.Message(409, "A change of contact information is already awaiting approval.");
                    }
                    if (Flag(store, session, "HasInitiateContactWorkflow"))
                    {
                        profile.PendingContact = PendingChange.Of(ContactItems(profile.Contact, posted), null, posted);
                    }
                    else
                    {
                        profile.Contact = posted;
                    }
                }
                return Results.Json(true, Json);
            });

            app.MapGet(Hr + "/v2/clients/{clientId:int}/employees/{employeeUid:long}/pendingchanges/{checkpointInstanceUid:guid}", (HttpRequest request, int clientId, long employeeUid, Guid checkpointInstanceUid) =>
            {
                if (!store.IsEmployee(request, clientId, employeeUid))
                {
                    return Requests.Unauthorized();
                }
                lock (store.Sync)
                {
                    var profile = store.ProfileOf(clientId, employeeUid);
                    var pending = new[] { profile.PendingPersonal, profile.PendingContact }.FirstOrDefault(p => p != null && p.Id == checkpointInstanceUid);
                    if (pending == null)
                    {
                        return Results.Json<object>(null, Json);
                    }
                    return Results.Json(new
                    {
                        CheckpointInstanceUid = pending.Id,
                        CheckpointInstanceStatusId = 1,
                        EmployeeFullName = profile.Name.WithFullName().FullName,
                        WorkflowDescription = pending.Personal != null ? "Personal information change" : "Contact information change",
                        EmployeeNumber = employeeUid,
                        DateInitiated = pending.Initiated,
                        CanCancel = true,
                        PendingData = pending.Items,
                    }, Json);
                }
            });

            app.MapPost(Hr + "/v2/clients/{clientId:int}/employees/{employeeUid:long}/CheckpointInstance/{checkpointInstanceUid:guid}/cancel", (HttpRequest request, int clientId, long employeeUid, Guid checkpointInstanceUid) =>
            {
                if (!store.IsEmployee(request, clientId, employeeUid))
                {
                    return Requests.Unauthorized();
                }
                lock (store.Sync)
                {
                    var profile = store.ProfileOf(clientId, employeeUid);
                    if (profile.PendingPersonal?.Id == checkpointInstanceUid)
                    {
                        profile.PendingPersonal = null;
                    }
                    else if (profile.PendingContact?.Id == checkpointInstanceUid)
                    {
                        profile.PendingContact = null;
                    }
                    else
                    {
                        return Requests.Message(404, "No pending change with that checkpoint.");
                    }
                }
                return Results.Json(new { CheckpointInstanceUid = checkpointInstanceUid, CheckpointInstanceStatusId = 2 }, Json);
            });

            app.MapPost(Hr + "/v2/employeeprofilephoto/upload", async (HttpRequest request) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                var posted = await JsonSerializer.DeserializeAsync<PhotoBody>(request.Body, Json);
                if (posted == null || posted.ClientId != session.ClientId || posted.EmployeeUId != session.EmployeeUid)
                {
                    return Requests.Message(403, "Only your own photo can be changed.");
                }
                var bytes = FromBase64Url(posted.File);
                if (bytes == null || bytes.Length == 0)
                {
                    return Requests.BadRequest("invalid_request", "The photo is empty or not base64url.");
                }
                lock (store.Sync)
                {
                    var profile = store.ProfileOf(session.ClientId, session.EmployeeUid);
                    profile.Photo = bytes;
                    profile.PhotoName = posted.FileName;
                }
                return Results.Json(new { FileStoreFileId = Guid.NewGuid().ToString(), posted.FileName }, Json);
            });

            app.MapDelete(Hr + "/v2/employeeprofilephoto/delete/{employeeGuid:guid}", (HttpRequest request, Guid employeeGuid) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                lock (store.Sync)
                {
                    var profile = store.ProfileOf(session.ClientId, session.EmployeeUid);
                    if (profile.PhotoId != employeeGuid)
                    {
                        return Requests.Message(403, "Only your own photo can be deleted.");
                    }
                    if (profile.Photo == null)
                    {
                        return Requests.Message(404, "There is no photo to delete.");
                    }
                    profile.Photo = null;
                    profile.PhotoName = null;
                }
                return Results.Json(true, Json);
            });

            // The profile-image client: {AuthResult.PictureUrl}{employee guid}/photo.
            app.MapGet("/photos/{employeeGuid:guid}/photo", (HttpRequest request, Guid employeeGuid) =>
            {
                if (store.FindSession(request) == null)
                {
                    return Requests.Unauthorized();
                }
                lock (store.Sync)
                {
                    var profile = store.Profiles.FirstOrDefault(p => p.PhotoId == employeeGuid && p.Photo != null);
                    return profile == null ? Results.NotFound() : Results.Bytes(profile.Photo, ImageType(profile.PhotoName));
                }
            });

            app.MapGet(Hr + "/v2/clients/{clientId:int}/employees/{employeeUid:long}/employeeemergencycontacts", (HttpRequest request, int clientId, long employeeUid) =>
            {
                if (!store.IsEmployee(request, clientId, employeeUid))
                {
                    return Requests.Unauthorized();
                }
                lock (store.Sync)
                {
                    var profile = store.ProfileOf(clientId, employeeUid);
                    return Results.Json(new { TenantId = clientId.ToString(), PersonId = employeeUid.ToString(), Contacts = profile.EmergencyContacts.ToList() }, Json);
                }
            });

            app.MapPost(Hr + "/v2/clients/{clientId:int}/employees/{employeeUid:long}/addemergencycontact", async (HttpRequest request, int clientId, long employeeUid) =>
            {
                if (!store.IsEmployee(request, clientId, employeeUid))
                {
                    return Requests.Unauthorized();
                }
                var contact = await JsonSerializer.DeserializeAsync<EmergencyContact>(request.Body, Json);
                if (contact == null || string.IsNullOrWhiteSpace(contact.FirstName) || string.IsNullOrWhiteSpace(contact.LastName))
                {
                    return Requests.BadRequest("invalid_request", "First and last name are required.");
                }
                contact.Id = Guid.NewGuid();
                lock (store.Sync)
                {
                    store.ProfileOf(clientId, employeeUid).EmergencyContacts.Add(contact);
                }
                return Results.Json(contact, Json);
            });

            app.MapMethods(Hr + "/v2/clients/{clientId:int}/employees/{employeeUid:long}/emergencycontacts/{contactId:guid}", new[] { "PATCH" }, async (HttpRequest request, int clientId, long employeeUid, Guid contactId) =>
            {
                if (!store.IsEmployee(request, clientId, employeeUid))
                {
                    return Requests.Unauthorized();
                }
                var posted = await JsonSerializer.DeserializeAsync<EmergencyContact>(request.Body, Json);
                if (posted == null || string.IsNullOrWhiteSpace(posted.FirstName) || string.IsNullOrWhiteSpace(posted.LastName))
                {
                    return Requests.BadRequest("invalid_request", "First and last name are required.");
                }
                lock (store.Sync)
                {
                    var contacts = store.ProfileOf(clientId, employeeUid).EmergencyContacts;
                    var index = contacts.FindIndex(c => c.Id == contactId);
                    if (index < 0)
                    {
                        return Requests.Message(404, "No such emergency contact.");
                    }
                    posted.Id = contactId;
                    contacts[index] = posted;
                }
                return Results.Json(posted, Json);
            });

            app.MapDelete(Hr + "/v2/tenants/{tenantId:int}/persons/{personId:long}/deleteemergencycontact/{contactId:guid}", (HttpRequest request, int tenantId, long personId, Guid contactId) =>
            {
                if (!store.IsEmployee(request, tenantId, personId))
                {
                    return Requests.Unauthorized();
                }
                lock (store.Sync)
                {
                    var removed = store.ProfileOf(tenantId, personId).EmergencyContacts.RemoveAll(c => c.Id == contactId);
                    return removed == 0 ? Requests.Message(404, "No such emergency contact.") : Results.Json(true, Json);
                }
            });

            app.MapGet(Hr + "/v1/immunization/company/{companyId:int}/feature", (HttpRequest request, int companyId) =>
            {
                if (store.FindSession(request) == null)
                {
                    return Requests.Unauthorized();
                }
                return Results.Json(store.ProfileSeed.ImmunizationCompanies.Contains(companyId), Json);
            });

            app.MapGet(Hr + "/v1/immunization/types", (HttpRequest request) =>
            {
                if (store.FindSession(request) == null)
                {
                    return Requests.Unauthorized();
                }
                return Results.Json(store.ProfileSeed.ImmunizationTypes, Json);
            });

            app.MapGet(Hr + "/v1/immunization/clients/{clientId:int}/employees/{employeeUid:long}", (HttpRequest request, int clientId, long employeeUid) =>
            {
                if (!store.IsEmployee(request, clientId, employeeUid))
                {
                    return Requests.Unauthorized();
                }
                lock (store.Sync)
                {
                    var profile = store.ProfileOf(clientId, employeeUid);
                    var records = profile.Immunizations.OrderByDescending(r => r.LastEditedDate)
                        .Select(r => r.Reply(request.BaseUrl(), profile)).ToList();
                    return Results.Json(records, Json);
                }
            });

            app.MapPost(Hr + "/v1/immunization/clients/{clientId:int}/employees/{employeeUid:long}/add", async (HttpRequest request, int clientId, long employeeUid) =>
            {
                var posted = await JsonSerializer.DeserializeAsync<ImmunizationBody>(request.Body, Json);
                return Add(store, request, clientId, employeeUid, new ImmunizationRecord { Id = Guid.NewGuid() }, record => record.Apply(posted, store.ProfileSeed));
            });

            app.MapPut(Hr + "/v1/immunization/update", async (HttpRequest request) =>
            {
                var posted = await JsonSerializer.DeserializeAsync<ImmunizationBody>(request.Body, Json);
                return Change(store, request, posted?.Id ?? Guid.Empty, false, record => record.Apply(posted, store.ProfileSeed));
            });

            app.MapDelete(Hr + "/v1/immunization/{immunizationId:guid}/delete", (HttpRequest request, Guid immunizationId) =>
            {
                return Remove(store, request, immunizationId, false);
            });

            app.MapPost(Hr + "/v1/antigentest/clients/{clientId:int}/employees/{employeeUid:long}", async (HttpRequest request, int clientId, long employeeUid) =>
            {
                var posted = await JsonSerializer.DeserializeAsync<TestBody>(request.Body, Json);
                return Add(store, request, clientId, employeeUid, new ImmunizationRecord { Id = Guid.NewGuid(), IsTestResult = true }, record => record.Apply(posted, store.ProfileSeed));
            });

            app.MapPut(Hr + "/v1/antigentest/update", async (HttpRequest request) =>
            {
                var posted = await JsonSerializer.DeserializeAsync<TestBody>(request.Body, Json);
                return Change(store, request, posted?.Id ?? Guid.Empty, true, record => record.Apply(posted, store.ProfileSeed));
            });

            app.MapDelete(Hr + "/v1/antigentest/{testId:guid}", (HttpRequest request, Guid testId) =>
            {
                return Remove(store, request, testId, true);
            });

            // The proof images' FileUrl.
            app.MapGet(Hr + "/v1/immunization/files/{documentId:guid}/{fileName}", (HttpRequest request, Guid documentId) =>
            {
                if (store.FindSession(request) == null)
                {
                    return Requests.Unauthorized();
                }
                lock (store.Sync)
                {
                    var document = store.Profiles.SelectMany(p => p.Immunizations).SelectMany(r => r.Documents).FirstOrDefault(d => d.Id == documentId);
                    return document == null ? Results.NotFound() : Results.Bytes(document.Bytes, ImageType(document.FileName));
                }
            });
        }

        /// <summary>
        /// Adds a record to the employee of the route once apply accepts it.
        /// </summary>
        static IResult Add(Store store, HttpRequest request, int clientId, long employeeUid, ImmunizationRecord record, Func<ImmunizationRecord, string> apply)
        {
            if (!store.IsEmployee(request, clientId, employeeUid))
            {
                return Requests.Unauthorized();
            }
            var error = apply(record);
            if (error != null)
            {
                return Requests.BadRequest("invalid_request", error);
            }
            lock (store.Sync)
            {
                store.ProfileOf(clientId, employeeUid).Immunizations.Add(record);
            }
            return Results.Json(new { record.Id }, Json);
        }

        /// <summary>
        /// Updates the signed-in employee's record (an immunization, or a test when isTest).
        /// </summary>
        static IResult Change(Store store, HttpRequest request, Guid id, bool isTest, Func<ImmunizationRecord, string> apply)
        {
            var session = store.FindSession(request);
            if (session == null)
            {
                return Requests.Unauthorized();
            }
            lock (store.Sync)
            {
                var record = store.ProfileOf(session.ClientId, session.EmployeeUid).Immunizations.FirstOrDefault(r => r.Id == id && r.IsTestResult == isTest);
                if (record == null)
                {
                    return Requests.Message(404, "No such record.");
                }
                var error = apply(record);
                return error != null ? Requests.BadRequest("invalid_request", error) : Results.Json(new { record.Id }, Json);
            }
        }

        static IResult Remove(Store store, HttpRequest request, Guid id, bool isTest)
        {
            var session = store.FindSession(request);
            if (session == null)
            {
                return Requests.Unauthorized();
            }
            lock (store.Sync)
            {
                var removed = store.ProfileOf(session.ClientId, session.EmployeeUid).Immunizations.RemoveAll(r => r.Id == id && r.IsTestResult == isTest);
                return removed == 0 ? Requests.Message(404, "No such record.") : Results.Json(true, Json);
            }
        }

        static bool Flag(Store store, Session session, string name)
        {
            var access = store.AccessOf(session.User, session.ClientId);
            return access != null && access.TryGetValue(name, out var on) && on;
        }

        /// <summary>
        /// Phones are "|area|number|" with an optional extension after the last bar (ten digits);
        /// e-mails need an @; a USA address needs a line, city, state and a 5 or 9 digit zip.
        /// </summary>
        static bool ValidContact(ContactInfo contact)
        {
            foreach (var phone in new[] { contact.HomePhone, contact.WorkPhone, contact.HomeMobile })
            {
                var number = phone?.PhoneNumber;
                if (!string.IsNullOrEmpty(number) && (number.Split('|').Length != 4 || string.Concat(number.Split('|').Take(3)).Count(char.IsDigit) != 10))
                {
                    return false;
                }
            }
            foreach (var email in new[] { contact.HomeEmail, contact.WorkEmail })
            {
                if (!string.IsNullOrEmpty(email?.Email) && !email.Email.Contains('@'))
                {
                    return false;
                }
            }
            var address = contact.LegalAddress;
            if (address != null && address.Country == "USA")
            {
                var zip = address.Zip ?? "";
                return !string.IsNullOrWhiteSpace(address.Line1) && !string.IsNullOrWhiteSpace(address.City) && !string.IsNullOrWhiteSpace(address.State)
                    && zip.All(char.IsDigit) && (zip.Length == 5 || zip.Length == 9);
            }
            return true;
        }

        internal static List<PendingItem> PersonalItems(PersonName was, PersonName now)
        {
            var items = new List<PendingItem>();
            PendingItem.Add(items, "First name", "FirstName", was.FirstName, now.FirstName);
            PendingItem.Add(items, "Legal first name", "LegalFirstName", was.LegalFirstName, now.LegalFirstName);
            PendingItem.Add(items, "Middle name", "MiddleName", was.MiddleName, now.MiddleName);
            PendingItem.Add(items, "Last name", "LastName", was.LastName, now.LastName);
            return items;
        }

        internal static List<PendingItem> ContactItems(ContactInfo was, ContactInfo now)
        {
            var items = new List<PendingItem>();
            PendingItem.Add(items, "Home email", "HomeEmail", was.HomeEmail?.Email, now.HomeEmail?.Email);
            PendingItem.Add(items, "Work email", "WorkEmail", was.WorkEmail?.Email, now.WorkEmail?.Email);
            PendingItem.Add(items, "Home phone", "HomePhone", Phone(was.HomePhone), Phone(now.HomePhone));
            PendingItem.Add(items, "Work phone", "WorkPhone", Phone(was.WorkPhone), Phone(now.WorkPhone));
            PendingItem.Add(items, "Mobile phone", "HomeMobile", Phone(was.HomeMobile), Phone(now.HomeMobile));
            var a = was.LegalAddress ?? new Address();
            var b = now.LegalAddress ?? new Address();
            PendingItem.Add(items, "Address line 1", "Line1", a.Line1, b.Line1);
            PendingItem.Add(items, "Suite", "Suite", a.Suite, b.Suite);
            PendingItem.Add(items, "Address line 2", "Line2", a.Line2, b.Line2);
            PendingItem.Add(items, "City", "City", a.City, b.City);
            PendingItem.Add(items, "State", "State", a.State, b.State);
            PendingItem.Add(items, "Zip", "Zip", a.Zip, b.Zip);
            PendingItem.Add(items, "County", "County", a.County, b.County);
            PendingItem.Add(items, "Country", "Country", a.Country, b.Country);
            return items;
        }

        /// <summary>
        /// "|555|1234567|42" reads "(555) 123-4567 x42".
        /// </summary>
        static string Phone(PhoneEntry phone)
        {
            var parts = (phone?.PhoneNumber ?? "").Split('|');
            if (parts.Length != 4 || parts[1].Length != 3 || parts[2].Length != 7)
            {
                return phone?.PhoneNumber;
            }
            return $"({parts[1]}) {parts[2].Substring(0, 3)}-{parts[2].Substring(3)}" + (parts[3].Length > 0 ? " x" + parts[3] : "");
        }

        internal static byte[] FromBase64Url(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            var padded = text.Replace('-', '+').Replace('_', '/');
            padded += new string('=', (4 - padded.Length % 4) % 4);
            try
            {
                return Convert.FromBase64String(padded);
            }
            catch (FormatException)
            {
                return null;
            }
        }

        static string ImageType(string fileName)
        {
            return (Path.GetExtension(fileName ?? "").ToLowerInvariant()) switch
            {
                ".png" => "image/png",
                ".pdf" => "application/pdf",
                _ => "image/jpeg",
            };
        }

        internal static DateTime? ParseDate(string text)
        {
            return DateTime.TryParse(text, EnUs, DateTimeStyles.None, out var date) ? date.Date : (DateTime?)null;
        }
    }

    public partial class Store
    {
        /// <summary>
        /// The store of the server started last, for tests running the server in-process.
        /// </summary>
        public static Store ProfileStore { get; private set; }

        public ProfileSeedData ProfileSeed { get; private set; }
        public List<EmployeeProfile> Profiles { get; } = new List<EmployeeProfile>();

        /// <summary>
        /// Adds the area's users and access flags and the seeded profiles (with their pending
        /// changes worked out against the current values).
        /// </summary>
        public void LoadProfiles(string seedPath)
        {
            ProfileStore = this;
            ProfileSeed = JsonSerializer.Deserialize<ProfileSeedData>(File.ReadAllText(seedPath), Json);
            foreach (var profile in ProfileSeed.AccessProfiles)
            {
                if (Seed.AccessProfiles.TryGetValue(profile.Key, out var flags))
                {
                    foreach (var flag in profile.Value)
                    {
                        flags[flag.Key] = flag.Value;
                    }
                }
            }
            Seed.Users.AddRange(ProfileSeed.Users);
            foreach (var profile in ProfileSeed.Profiles)
            {
                profile.EmergencyContacts.ForEach(c => c.Id = Guid.NewGuid());
                profile.Immunizations.ForEach(r => { r.Id = Guid.NewGuid(); r.Documents.ForEach(d => d.Id = Guid.NewGuid()); });
                if (profile.RequestedContact != null)
                {
                    profile.PendingContact = PendingChange.Of(ProfileArea.ContactItems(profile.Contact, profile.RequestedContact), null, profile.RequestedContact);
                }
                if (profile.RequestedName != null)
                {
                    profile.PendingPersonal = PendingChange.Of(ProfileArea.PersonalItems(profile.Name, profile.RequestedName), profile.RequestedName, null);
                }
                Profiles.Add(profile);
            }
        }

        /// <summary>
        /// The employee's profile; one is made from the user record (name and work e-mail) the
        /// first time an employee without a seeded profile is read. Call under Sync.
        /// </summary>
        public EmployeeProfile ProfileOf(int clientId, long employeeUid)
        {
            var profile = Profiles.FirstOrDefault(p => p.ClientId == clientId && p.EmployeeUid == employeeUid);
            if (profile == null)
            {
                var user = FindUserByEmployee(clientId, employeeUid);
                profile = new EmployeeProfile
                {
                    ClientId = clientId,
                    EmployeeUid = employeeUid,
                    Name = new PersonName { FirstName = user?.FirstName, LastName = user?.LastName },
                    Contact = new ContactInfo { WorkEmail = new EmailAddress { Email = user?.Email } },
                };
                Profiles.Add(profile);
            }
            return profile;
        }
    }

    public class ProfileSeedData
    {
        public Dictionary<string, Dictionary<string, bool>> AccessProfiles { get; set; } = new Dictionary<string, Dictionary<string, bool>>();
        public List<SeedUser> Users { get; set; } = new List<SeedUser>();
        public List<Lookup> States { get; set; } = new List<Lookup>();
        public List<Lookup> Countries { get; set; } = new List<Lookup>();
        public List<ZipCode> ZipCodes { get; set; } = new List<ZipCode>();
        public List<int> ImmunizationCompanies { get; set; } = new List<int>();
        public List<ImmunizationTypeInfo> ImmunizationTypes { get; set; } = new List<ImmunizationTypeInfo>();
        public List<EmployeeProfile> Profiles { get; set; } = new List<EmployeeProfile>();
    }

    public class Lookup
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }

    public class ZipCode
    {
        public string Zip { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string CountyName { get; set; }
    }

    public class ImmunizationTypeInfo
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public bool IsTest { get; set; }
    }

    public class EmployeeProfile
    {
        public int ClientId { get; set; }
        public long EmployeeUid { get; set; }
        public string JobTitle { get; set; }
        public DateTime? HireDate { get; set; }
        public DateTime? ReHireDate { get; set; }
        public PersonName Name { get; set; } = new PersonName();
        public ContactInfo Contact { get; set; } = new ContactInfo();

        /// <summary>
        /// Seeded changes awaiting approval (the values asked for).
        /// </summary>
        public PersonName RequestedName { get; set; }
        public ContactInfo RequestedContact { get; set; }

        public List<EmergencyContact> EmergencyContacts { get; set; } = new List<EmergencyContact>();
        public List<ImmunizationRecord> Immunizations { get; set; } = new List<ImmunizationRecord>();

        [JsonIgnore] public PendingChange PendingPersonal { get; set; }
        [JsonIgnore] public PendingChange PendingContact { get; set; }
        [JsonIgnore] public byte[] Photo { get; set; }
        [JsonIgnore] public string PhotoName { get; set; }

        /// <summary>
        /// The app's EmployeeGuidHelper: the employee uid in bytes 0-7, the client id in 12-15.
        /// </summary>
        [JsonIgnore]
        public Guid PhotoId
        {
            get
            {
                var bytes = new byte[16];
                BitConverter.GetBytes(EmployeeUid).CopyTo(bytes, 0);
                BitConverter.GetBytes(ClientId).CopyTo(bytes, 12);
                return new Guid(bytes);
            }
        }
    }

    public class PersonName
    {
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string LegalFirstName { get; set; }
        public string FullName { get; set; }

        public PersonName WithFullName()
        {
            FullName = string.Join(" ", new[] { FirstName, MiddleName, LastName }.Where(s => !string.IsNullOrWhiteSpace(s)));
            return this;
        }
    }

    public class ContactInfo
    {
        public EmailAddress HomeEmail { get; set; } = new EmailAddress();
        public EmailAddress WorkEmail { get; set; } = new EmailAddress();
        public PhoneEntry HomePhone { get; set; } = new PhoneEntry();
        public PhoneEntry WorkPhone { get; set; } = new PhoneEntry();
        public PhoneEntry HomeMobile { get; set; } = new PhoneEntry();
        public Address LegalAddress { get; set; } = new Address { Country = "USA" };
    }

    public class EmailAddress
    {
        public string Email { get; set; }
    }

    public class PhoneEntry
    {
        public string PhoneNumber { get; set; }
    }

    public class Address
    {
        public string Line1 { get; set; }
        public string Line2 { get; set; }
        public string Suite { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string County { get; set; }
        public string Country { get; set; }
    }

    public class PersonalBody
    {
        public PersonName Name { get; set; }
    }

    public class PhotoBody
    {
        public string FileName { get; set; }
        public int ClientId { get; set; }
        public int CompanyId { get; set; }
        public long EmployeeUId { get; set; }
        public string File { get; set; }
    }

    /// <summary>
    /// A change awaiting approval: its checkpoint, the values asked for and what they change.
    /// </summary>
    public class PendingChange
    {
        public Guid Id { get; set; }
        public DateTime Initiated { get; set; }
        public PersonName Personal { get; set; }
        public ContactInfo Contact { get; set; }
        public List<PendingItem> Items { get; set; }

        public static PendingChange Of(List<PendingItem> items, PersonName personal, ContactInfo contact)
        {
            return new PendingChange { Id = Guid.NewGuid(), Initiated = DateTime.Now, Personal = personal, Contact = contact, Items = items };
        }
    }

    /// <summary>
    /// One changed field, as the app's CheckpointPendingData.
    /// </summary>
    public class PendingItem
    {
        public Guid PendingDataUid { get; set; }
        public string FriendlyName { get; set; }
        public string PropertyName { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }

        public static void Add(List<PendingItem> items, string friendlyName, string propertyName, string was, string now)
        {
            if ((was ?? "").Trim() != (now ?? "").Trim())
            {
                items.Add(new PendingItem { PendingDataUid = Guid.NewGuid(), FriendlyName = friendlyName, PropertyName = propertyName, OldValue = was ?? "", NewValue = now ?? "" });
            }
        }
    }

    public class EmergencyContact
    {
        public Guid Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Relationship { get; set; }
        public string PhoneNumber { get; set; }
        public string Email { get; set; }
    }

    /// <summary>
    /// A proof image or document as posted (base64url in File) or seeded (Bytes from the file
    /// named in Seed under the server's folder).
    /// </summary>
    public class DocumentBody
    {
        public string Id { get; set; }
        public string FileName { get; set; }
        public string FileUrl { get; set; }
        public string File { get; set; }
    }

    public class ImmunizationBody
    {
        public Guid Id { get; set; }
        public string ImmunizationType { get; set; }
        public bool ImmunizationStatus { get; set; }
        public string FinalImmunizationDate { get; set; }
        public List<DocumentBody> Files { get; set; }
        public List<Guid> DeletedImages { get; set; }
    }

    public class TestBody
    {
        public Guid Id { get; set; }
        public string TestType { get; set; }
        public string TestResult { get; set; }
        public string TestDate { get; set; }
        public List<DocumentBody> Images { get; set; }
        public List<Guid> DeletedImages { get; set; }
    }

    public class StoredDocument
    {
        public Guid Id { get; set; }
        public string FileName { get; set; }
        public byte[] Bytes { get; set; }
    }

    /// <summary>
    /// An immunization (type, fully immunized and its date) or an antigen test (type, result,
    /// date), with its proof documents.
    /// </summary>
    public class ImmunizationRecord
    {
        public Guid Id { get; set; }
        public bool IsTestResult { get; set; }
        public string Type { get; set; }
        public bool ImmunizationStatus { get; set; }
        public DateTime? FinalImmunizationDate { get; set; }
        public bool IsPositiveResult { get; set; }
        public DateTime? TestDate { get; set; }
        public DateTime LastEditedDate { get; set; } = DateTime.Today;
        public List<StoredDocument> Documents { get; set; } = new List<StoredDocument>();

        /// <summary>
        /// A fully immunized record needs its date and at least one proof document.
        /// </summary>
        public string Apply(ImmunizationBody body, ProfileSeedData seed)
        {
            if (body == null || !seed.ImmunizationTypes.Any(t => !t.IsTest && t.Description == body.ImmunizationType))
            {
                return "Unknown immunization type.";
            }
            var date = ProfileArea.ParseDate(body.FinalImmunizationDate);
            if (body.ImmunizationStatus && date == null)
            {
                return "The final immunization date is required.";
            }
            if (date > DateTime.Today)
            {
                return "The final immunization date is in the future.";
            }
            var documents = Merge(body.Files, body.DeletedImages);
            if (documents == null)
            {
                return "A document is empty or not base64url.";
            }
            if (body.ImmunizationStatus && documents.Count == 0)
            {
                return "Proof of immunization is required.";
            }
            Type = body.ImmunizationType;
            ImmunizationStatus = body.ImmunizationStatus;
            FinalImmunizationDate = body.ImmunizationStatus ? date : null;
            Documents = body.ImmunizationStatus ? documents : new List<StoredDocument>();
            LastEditedDate = DateTime.Now;
            return null;
        }

        /// <summary>
        /// A negative result needs at least one proof document.
        /// </summary>
        public string Apply(TestBody body, ProfileSeedData seed)
        {
            if (body == null || !seed.ImmunizationTypes.Any(t => t.IsTest && t.Description == body.TestType))
            {
                return "Unknown test type.";
            }
            if (body.TestResult != "Positive" && body.TestResult != "Negative")
            {
                return "The result is Positive or Negative.";
            }
            var date = ProfileArea.ParseDate(body.TestDate);
            if (date == null || date > DateTime.Today)
            {
                return "The test date is missing or in the future.";
            }
            var documents = Merge(body.Images, body.DeletedImages);
            if (documents == null)
            {
                return "A document is empty or not base64url.";
            }
            if (body.TestResult == "Negative" && documents.Count == 0)
            {
                return "Proof of a negative result is required.";
            }
            Type = body.TestType;
            IsPositiveResult = body.TestResult == "Positive";
            TestDate = date;
            Documents = documents;
            LastEditedDate = DateTime.Now;
            return null;
        }

        /// <summary>
        /// The kept documents less the deleted ones, plus the new ones (those without an id); null
        /// when a new one has no content.
        /// </summary>
        List<StoredDocument> Merge(List<DocumentBody> added, List<Guid> deleted)
        {
            var documents = Documents.Where(d => deleted == null || !deleted.Contains(d.Id)).ToList();
            foreach (var body in (added ?? new List<DocumentBody>()).Where(d => string.IsNullOrEmpty(d.Id)))
            {
                var bytes = ProfileArea.FromBase64Url(body.File);
                if (bytes == null || bytes.Length == 0)
                {
                    return null;
                }
                documents.Add(new StoredDocument { Id = Guid.NewGuid(), FileName = Path.GetFileName(body.FileName ?? "proof.jpg"), Bytes = bytes });
            }
            return documents;
        }

        public object Reply(string baseUrl, EmployeeProfile profile)
        {
            return new
            {
                Id,
                EmployeeInfo = new { profile.EmployeeUid, profile.Name.FirstName, profile.Name.LastName },
                ImmunizationType = IsTestResult ? null : Type,
                ImmunizationStatus,
                FinalImmunizationDate,
                IsTestResult,
                TestType = IsTestResult ? Type : null,
                TestDate,
                IsPositiveResult,
                LastEditedDate,
                Images = Documents.Select(d => new { Id = d.Id.ToString(), d.FileName, FileUrl = baseUrl + "/mobilehrservice/api/v1/immunization/files/" + d.Id + "/" + d.FileName }).ToList(),
            };
        }
    }
}
