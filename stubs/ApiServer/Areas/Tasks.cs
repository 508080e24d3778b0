// Stand-in for the app's tasks, notifications, documents and partner sign-on API (mobilehrservice tasks and documents, GetSSOByPartner, ATS counts).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// Each employee's tasks (open until completed, acknowledged, signed, approved or denied),
    /// notifications and documents, seeded from seed.tasks.json; lists come in pages of PageSize.
    /// Partner sign-on answers a link (or, for the scheduling app, a token) for the signed-in user.
    /// </summary>
    public static class TasksArea
    {
        public const int PageSize = 100;

        const string Hr = "/mobilehrservice/api";

        public static void MapTasks(this WebApplication app, Store store)
        {
            store.LoadTasks(Path.Combine(AppContext.BaseDirectory, "seed.tasks.json"));

            app.MapGet(Hr + "/v2/clients/{clientId:int}/employees/{employeeId:long}/tasksList", (HttpRequest request, int clientId, long employeeId) =>
            {
                if (!store.IsEmployee(request, clientId, employeeId))
                {
                    return Requests.Unauthorized();
                }
                lock (store.Sync)
                {
                    var open = store.Tasks.Where(t => t.ClientId == clientId && t.EmployeeId == employeeId && t.TaskStatus == "Open");
                    return Results.Json(Page(open, request).ToList(), Store.Json);
                }
            });

            app.MapGet(Hr + "/v1/clients/{clientId:int}/employees/{employeeId:long}/notificationsList", (HttpRequest request, int clientId, long employeeId) =>
            {
                if (!store.IsEmployee(request, clientId, employeeId))
                {
                    return Requests.Unauthorized();
                }
                lock (store.Sync)
                {
                    var mine = store.Notifications.Where(n => n.ClientId == clientId && n.EmployeeId == employeeId)
                        .OrderByDescending(n => n.NotificationSentDateTime);
                    return Results.Json(Page(mine, request).ToList(), Store.Json);
                }
            });

            app.MapGet(Hr + "/v1/company/{companyId:int}/clients/{clientId:int}/employees/{employeeUid:long}/taskdetails/{taskGuid:guid}/tasktype/{taskType}",
                (HttpRequest request, int clientId, long employeeUid, Guid taskGuid) =>
            {
                if (!store.IsEmployee(request, clientId, employeeUid))
                {
                    return Requests.Unauthorized();
                }
                lock (store.Sync)
                {
                    var task = store.FindTask(clientId, employeeUid, taskGuid);
                    if (task == null)
                    {
                        return Requests.Message(404, "Task not found.");
                    }
                    return Results.Json(new TaskDetailsReply
                    {
                        WorkflowDetails = task.Workflow,
                        FeedbackDetails = task.Feedback,
                        AcknowledgeOrSignDetails = task.AcknowledgeOrSign,
                    }, Store.Json);
                }
            });

            // Completes a task: a no-details task, a feedback answer, or a workflow approval or denial.
            app.MapPost(Hr + "/v1/company/{companyId:int}/clients/{clientId:int}/employees/{employeeUid:long}/task/{taskGuid:guid}/tasktype/{taskType}",
                async (HttpRequest request, int clientId, long employeeUid, Guid taskGuid) =>
            {
                if (!store.IsEmployee(request, clientId, employeeUid))
                {
                    return Requests.Unauthorized();
                }
                var body = await JsonSerializer.DeserializeAsync<TaskActionRequest>(request.Body, Store.Json);
                lock (store.Sync)
                {
                    var task = store.FindTask(clientId, employeeUid, taskGuid);
                    if (task == null || task.TaskStatus != "Open")
                    {
                        return Requests.Message(404, "No open task.");
                    }
                    if (task.Feedback != null)
                    {
                        var answer = body?.FeedbackResponse?.Response;
                        if (string.IsNullOrWhiteSpace(answer) || body.FeedbackResponse.FeedbackResponseUid != task.Feedback.FeedbackResponseUid)
                        {
                            return Requests.BadRequest("invalid_feedback", "A response to the question is required.");
                        }
                        task.Feedback.Response = answer;
                        task.Complete("Completed");
                    }
                    else if (task.Workflow != null)
                    {
                        if (body?.WorkflowAction == null || body.WorkflowAction.ApprovalRequestToken != task.Workflow.ApprovalRequestToken
                            || (body.TaskAction != TaskActionApproved && body.TaskAction != TaskActionDenied))
                        {
                            return Requests.BadRequest("invalid_workflow_action", "The approval request is not valid.");
                        }
                        var approved = body.TaskAction == TaskActionApproved;
                        var step = task.Workflow.Approvers.FirstOrDefault(a => a.Approved == null);
                        if (step != null)
                        {
                            step.Approved = approved;
                            step.DateApprovedOrDenied = DateTime.Now;
                        }
                        task.Workflow.CheckpointInstanceStatusId = approved ? CheckpointApproved : CheckpointRejected;
                        task.Workflow.CanApprove = false;
                        task.Complete(approved ? "Approved" : "Denied");
                    }
                    else if (task.AcknowledgeOrSign == null && body != null && body.TaskCompleted)
                    {
                        task.Complete("Completed");
                    }
                    else
                    {
                        return Requests.BadRequest("invalid_task_action", "This task cannot be completed this way.");
                    }
                    return Results.Json(true, Store.Json);
                }
            });

            // Acknowledges or signs a task's document; a signature is required unless acknowledging is enough.
            app.MapPut(Hr + "/v2/company/{companyId:int}/clients/{clientId:int}/employees/{employeeUid:long}/task/{taskGuid:guid}/tasktype/{taskType}",
                async (HttpRequest request, int clientId, long employeeUid, Guid taskGuid) =>
            {
                if (!store.IsEmployee(request, clientId, employeeUid))
                {
                    return Requests.Unauthorized();
                }
                var body = await JsonSerializer.DeserializeAsync<AcknowledgeRequest>(request.Body, Store.Json);
                lock (store.Sync)
                {
                    var task = store.FindTask(clientId, employeeUid, taskGuid);
                    if (task?.AcknowledgeOrSign == null || task.TaskStatus != "Open")
                    {
                        return Requests.Message(404, "No open document task.");
                    }
                    if (!task.AcknowledgeOrSign.AcknowledgeOnly && string.IsNullOrWhiteSpace(body?.Signature))
                    {
                        return Requests.BadRequest("signature_required", "The document must be signed.");
                    }
                    task.Signature = task.AcknowledgeOrSign.AcknowledgeOnly ? null : body.Signature.Trim();
                    task.Complete(task.AcknowledgeOrSign.AcknowledgeOnly ? "Acknowledged" : "Signed");
                    // The acknowledged or signed document joins the employee's documents.
                    var document = store.Documents.First(d => d.PerformDocumentId == task.AcknowledgeOrSign.PerformDocumentId.ToString());
                    document.Listed = true;
                    document.DateUpdated = DateTime.Now;
                    return Results.Json(true, Store.Json);
                }
            });

            app.MapGet(Hr + "/v1/clients/{clientId:int}/employees/{employeeUid:long}/documentlist", (HttpRequest request, int clientId, long employeeUid) =>
            {
                if (!store.IsEmployee(request, clientId, employeeUid))
                {
                    return Requests.Unauthorized();
                }
                lock (store.Sync)
                {
                    var listed = store.Documents.Where(d => d.ClientId == clientId && d.EmployeeId == employeeUid && d.Listed)
                        .OrderByDescending(d => d.DateUpdated ?? d.DateCreated).ToList();
                    return Results.Json(listed, Store.Json);
                }
            });

            // The document's bytes, found by its file store file id or its document id.
            app.MapGet(Hr + "/v1/clients/{clientId:int}/employees/{employeeUid:long}/documentId/{documentId}", (HttpRequest request, int clientId, long employeeUid, string documentId) =>
            {
                if (!store.IsEmployee(request, clientId, employeeUid))
                {
                    return Requests.Unauthorized();
                }
                var inFileStore = string.Equals(request.Query("isInFileStore"), "true", StringComparison.OrdinalIgnoreCase);
                lock (store.Sync)
                {
                    var document = store.Documents.FirstOrDefault(d => d.ClientId == clientId && d.EmployeeId == employeeUid
                        && (inFileStore ? d.FileStoreDocument?.FileStoreFileId == documentId : d.PerformDocumentId == documentId));
                    if (document == null)
                    {
                        return Requests.Message(404, "Document not found.");
                    }
                    return Results.Bytes(document.Content, "application/pdf", document.FileName);
                }
            });

            app.MapGet("/mobileinfrastructureservice/api/v2_2/GetSSOByPartner", (HttpRequest request) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                var partner = request.Query("partnerName");
                var access = store.AccessOf(session.User, session.ClientId) ?? new Dictionary<string, bool>();
                if (!store.TaskSeed.Partners.TryGetValue(partner ?? "", out var format) || !access.GetValueOrDefault(PartnerAccess(partner)))
                {
                    return Requests.Message(403, "No access to this partner.");
                }
                return Results.Json(string.Format(format, Uri.EscapeDataString(session.User.Username)), Store.Json);
            });

            app.MapGet("/mobilecompanyservice/api/v1/ats/clients/{clientId:int}/user/{emailId}/getcounts", (HttpRequest request, int clientId, string emailId) =>
            {
                var session = store.FindSession(request);
                if (session == null || session.ClientId != clientId)
                {
                    return Requests.Unauthorized();
                }
                var access = store.AccessOf(session.User, clientId);
                if (access == null || !access.GetValueOrDefault("HasNewtonAccess") || !string.Equals(emailId, session.User.Email, StringComparison.OrdinalIgnoreCase))
                {
                    return Requests.Message(403, "No access to recruiting.");
                }
                var counts = store.TaskSeed.AtsCounts;
                return Results.Json(new AtsCountsReply
                {
                    ClientID = clientId,
                    NewtonCompanyID = "newton-" + clientId,
                    ActiveJobs = counts.ActiveJobs,
                    NewApplicants = counts.NewApplicants,
                    CandidatesInOfferStage = counts.CandidatesInOfferStage,
                }, Store.Json);
            });
        }

        // The app's TaskAction and CheckpointStatusType values, as Newtonsoft sends and reads them.
        const int TaskActionApproved = 0;
        const int TaskActionDenied = 1;
        const int CheckpointRejected = 3;
        const int CheckpointApproved = 4;

        /// <summary>
        /// The page asked for (1 when none): items (page-1)*PageSize onwards, at most PageSize.
        /// </summary>
        static IEnumerable<T> Page<T>(IEnumerable<T> items, HttpRequest request)
        {
            var page = int.TryParse(request.Query("page"), out var p) && p > 0 ? p : 1;
            return items.Skip((page - 1) * PageSize).Take(PageSize);
        }

        static string PartnerAccess(string partner)
        {
            switch (partner)
            {
                case "litmos":
                    return "HasLMSAccess";
                case "bswift":
                    return "HasAccessBenefitsAdvisor";
                case "newton":
                    return "HasNewtonAccess";
                case "ximble":
                    return "HasZallariaScheduling";
                default:
                    return "";
            }
        }
    }

    public partial class Store
    {
        public TaskSeedData TaskSeed { get; private set; }
        public List<TaskRecord> Tasks { get; } = new List<TaskRecord>();
        public List<NotificationRecord> Notifications { get; } = new List<NotificationRecord>();
        public List<DocumentRecord> Documents { get; } = new List<DocumentRecord>();

        /// <summary>
        /// The request's session is the employee's at the client.
        /// </summary>
        public bool IsEmployee(HttpRequest request, int clientId, long employeeUid)
        {
            var session = FindSession(request);
            return session != null && session.ClientId == clientId && session.EmployeeUid == employeeUid;
        }

        /// <summary>
        /// A task by its id or its correlation id (the app sends either, by template).
        /// </summary>
        public TaskRecord FindTask(int clientId, long employeeUid, Guid taskGuid)
        {
            return Tasks.FirstOrDefault(t => t.ClientId == clientId && t.EmployeeId == employeeUid && (t.Id == taskGuid || t.CorrelationId == taskGuid));
        }

        /// <summary>
        /// Adds the area's users and access profiles, and builds the tasks, notifications and
        /// documents (dates relative to today; "count" repeats an entry, {0} numbering it).
        /// </summary>
        public void LoadTasks(string seedPath)
        {
            TaskSeed = JsonSerializer.Deserialize<TaskSeedData>(File.ReadAllText(seedPath), Json);
            foreach (var profile in TaskSeed.AccessProfiles)
            {
                Seed.AccessProfiles[profile.Key] = profile.Value;
            }
            Seed.Users.AddRange(TaskSeed.Users);

            var today = DateTime.Today;
            foreach (var seed in TaskSeed.Tasks)
            {
                for (var n = 1; n <= Math.Max(1, seed.Count); n++)
                {
                    var user = FindUserByEmployeeUid(seed.EmployeeUid);
                    var client = FindClient(user.ClientId);
                    var task = new TaskRecord
                    {
                        Id = Guid.NewGuid(),
                        CorrelationId = Guid.NewGuid(),
                        TaskType = seed.TaskType,
                        TaskStatus = "Open",
                        TaskDescription = string.Format(seed.TaskDescription, n),
                        TaskDateTime = today.AddDays(-seed.AssignedDaysAgo).AddHours(9),
                        TaskAssignedDateTime = today.AddDays(-seed.AssignedDaysAgo).AddHours(9),
                        DueDate = today.AddDays(seed.DueInDays),
                        TaskInitiatorName = seed.Initiator,
                        TaskInitiatedForName = seed.InitiatedFor,
                        AssignedToName = user.User.FirstName + " " + user.User.LastName,
                        EventDescription = seed.EventDescription ?? seed.TaskType,
                        EventUrl = seed.EventUrl,
                        ClientId = client.ClientId,
                        ClientName = client.ClientName,
                        EmployeeId = seed.EmployeeUid,
                        TemplateType = seed.TemplateType,
                    };
                    if (seed.DocumentName != null)
                    {
                        var document = AddDocument(seed.EmployeeUid, client.ClientId, seed.DocumentName, seed.DocumentName.ToLowerInvariant().Replace(' ', '-') + ".pdf",
                            task.TaskAssignedDateTime, null, false, seed.DocumentText);
                        document.Listed = false;
                        task.AcknowledgeOrSign = new AcknowledgeOrSignReply
                        {
                            PerformDocumentId = Guid.Parse(document.PerformDocumentId),
                            AcknowledgeOnly = seed.AcknowledgeOnly,
                        };
                    }
                    if (seed.Feedback != null)
                    {
                        var f = seed.Feedback;
                        task.Feedback = new FeedbackReply
                        {
                            FeedbackDistributionUid = Guid.NewGuid(),
                            FeedbackResponseUid = Guid.NewGuid(),
                            FeedbackQuestionUid = Guid.NewGuid(),
                            SubjectFirstName = f.SubjectFirstName,
                            SubjectLastName = f.SubjectLastName,
                            SubjectFullName = f.SubjectFirstName + " " + f.SubjectLastName,
                            SubjectDesignation = f.SubjectDesignation,
                            Topic = f.Topic,
                            Question = f.Question,
                            RequestorFirstName = f.RequestorFirstName,
                            RequestorLastName = f.RequestorLastName,
                            RequestorFullName = f.RequestorFirstName + " " + f.RequestorLastName,
                            RequestorDesignation = f.RequestorDesignation,
                            FeedbackRequestDate = task.TaskAssignedDateTime,
                            Response = "",
                        };
                    }
                    if (seed.Workflow != null)
                    {
                        var w = seed.Workflow;
                        task.Workflow = new WorkflowReply
                        {
                            ApprovalRequestToken = Guid.NewGuid(),
                            CheckpointInstanceUid = Guid.NewGuid(),
                            CheckpointInstanceStatusId = 1,
                            EmployeeFullName = w.EmployeeFullName,
                            EmployeeNumber = w.EmployeeNumber,
                            WorkflowDescription = w.WorkflowDescription,
                            DateInitiated = task.TaskAssignedDateTime,
                            EffectiveOn = today.AddDays(w.EffectiveInDays),
                            CanApprove = true,
                            Approvers = w.Approvers.Select((a, i) => new ApproverReply { FullName = a.FullName, RoleName = a.RoleName, SortOrder = i + 1 }).ToList(),
                            PendingData = w.Changes.Select((c, i) => new PendingDataReply
                            {
                                PendingDataUid = Guid.NewGuid(),
                                FriendlyName = c.FriendlyName,
                                OldValue = c.OldValue,
                                NewValue = c.NewValue,
                                FriendlyOldValue = c.OldValue,
                                FriendlyNewValue = c.NewValue,
                                Index = i,
                            }).ToList(),
                        };
                    }
                    Tasks.Add(task);
                }
            }

            foreach (var seed in TaskSeed.Notifications)
            {
                for (var n = 1; n <= Math.Max(1, seed.Count); n++)
                {
                    Notifications.Add(new NotificationRecord
                    {
                        Id = Guid.NewGuid(),
                        NotificationType = seed.NotificationType,
                        NotificationSentDateTime = today.AddDays(-seed.SentDaysAgo).AddHours(8).AddMinutes(-n),
                        Message = string.Format(seed.Message, n),
                        MessageDetail = seed.MessageDetail,
                        ClientId = FindUserByEmployeeUid(seed.EmployeeUid).ClientId,
                        EmployeeId = seed.EmployeeUid,
                        InitiatedByUserName = seed.InitiatedBy,
                    });
                }
            }

            foreach (var seed in TaskSeed.Documents)
            {
                AddDocument(seed.EmployeeUid, FindUserByEmployeeUid(seed.EmployeeUid).ClientId, seed.Name, seed.FileName,
                    today.AddDays(-seed.CreatedDaysAgo), seed.UpdatedDaysAgo == null ? null : today.AddDays(-seed.UpdatedDaysAgo.Value),
                    seed.IsFileStoreDocument, seed.Text);
            }
        }

        DocumentRecord AddDocument(long employeeUid, int clientId, string name, string fileName, DateTime created, DateTime? updated, bool inFileStore, string text)
        {
            var document = new DocumentRecord
            {
                PerformDocumentId = Guid.NewGuid().ToString(),
                DocumentStorageId = Guid.NewGuid().ToString(),
                Name = name,
                FileName = fileName,
                DateCreated = created,
                DateUpdated = updated,
                DocumentTypeSort = "Employee",
                IsFileStoreDocument = inFileStore,
                ClientId = clientId,
                EmployeeId = employeeUid,
                Listed = true,
                Content = Pdf(text ?? name),
            };
            if (inFileStore)
            {
                var fileId = Guid.NewGuid().ToString();
                document.FileStoreDocument = new FileStoreDocumentReply
                {
                    FileStoreFileId = fileId,
                    FileStoreDocumentId = Guid.NewGuid().ToString(),
                    FileStoreDetailsUrl = "/filestore/files/" + fileId,
                    FileStoreDownloadUrl = "/filestore/files/" + fileId + "/content",
                };
            }
            Documents.Add(document);
            return document;
        }

        (SeedUser User, int ClientId) FindUserByEmployeeUid(long employeeUid)
        {
            var user = Seed.Users.First(u => u.Clients.Any(m => m.EmployeeUid == employeeUid));
            return (user, user.Clients.First(m => m.EmployeeUid == employeeUid).ClientId);
        }

        /// <summary>
        /// A one-page PDF showing the text.
        /// </summary>
        public static byte[] Pdf(string text)
        {
            var escaped = text.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
            var stream = "BT /F1 14 Tf 72 720 Td (" + escaped + ") Tj ET";
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + Encoding.ASCII.GetByteCount(stream) + " >>\nstream\n" + stream + "\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Length; i++)
            {
                offsets.Add(Encoding.ASCII.GetByteCount(pdf.ToString()));
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            var xref = Encoding.ASCII.GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (var offset in offsets)
            {
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }
    }

    /// <summary>
    /// A task as the app reads it (EmployeeTask), with what the server keeps beside it.
    /// </summary>
    public class TaskRecord
    {
        public Guid Id { get; set; }
        public Guid CorrelationId { get; set; }
        public string TaskType { get; set; }
        public string TaskStatus { get; set; }
        public string TaskDescription { get; set; }
        public DateTime TaskDateTime { get; set; }
        public DateTime TaskAssignedDateTime { get; set; }
        public DateTime DueDate { get; set; }
        public string TaskInitiatorName { get; set; }
        public string TaskInitiatedForName { get; set; }
        public string AssignedToName { get; set; }
        public string EventDescription { get; set; }
        public string EventUrl { get; set; }
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public long EmployeeId { get; set; }
        public int TemplateType { get; set; }

        [JsonIgnore]
        public AcknowledgeOrSignReply AcknowledgeOrSign { get; set; }

        [JsonIgnore]
        public FeedbackReply Feedback { get; set; }

        [JsonIgnore]
        public WorkflowReply Workflow { get; set; }

        [JsonIgnore]
        public string Signature { get; set; }

        [JsonIgnore]
        public DateTime? CompletedOn { get; set; }

        public void Complete(string status)
        {
            TaskStatus = status;
            CompletedOn = DateTime.Now;
        }
    }

    public class NotificationRecord
    {
        public Guid Id { get; set; }
        public string NotificationType { get; set; }
        public DateTime NotificationSentDateTime { get; set; }
        public string Message { get; set; }
        public string MessageDetail { get; set; }
        public int ClientId { get; set; }
        public long EmployeeId { get; set; }
        public string InitiatedByUserName { get; set; }
    }

    public class DocumentRecord
    {
        public string PerformDocumentId { get; set; }
        public string DocumentStorageId { get; set; }
        public string Name { get; set; }
        public string FileName { get; set; }
        public DateTime? DateCreated { get; set; }
        public DateTime? DateUpdated { get; set; }
        public string DocumentTypeSort { get; set; }
        public bool IsFileStoreDocument { get; set; }
        public FileStoreDocumentReply FileStoreDocument { get; set; }

        [JsonIgnore]
        public int ClientId { get; set; }

        [JsonIgnore]
        public long EmployeeId { get; set; }

        /// <summary>
        /// Shown in the document list (a task's document only once acknowledged or signed).
        /// </summary>
        [JsonIgnore]
        public bool Listed { get; set; }

        [JsonIgnore]
        public byte[] Content { get; set; }
    }

    public class FileStoreDocumentReply
    {
        public string FileStoreFileId { get; set; }
        public string FileStoreDocumentId { get; set; }
        public string FileStoreDetailsUrl { get; set; }
        public string FileStoreDownloadUrl { get; set; }
    }

    public class TaskDetailsReply
    {
        [JsonPropertyName("workflowDetails")]
        public WorkflowReply WorkflowDetails { get; set; }

        [JsonPropertyName("feedbackDetails")]
        public FeedbackReply FeedbackDetails { get; set; }

        [JsonPropertyName("acknowledgeOrSignDetails")]
        public AcknowledgeOrSignReply AcknowledgeOrSignDetails { get; set; }
    }

    public class AcknowledgeOrSignReply
    {
        [JsonPropertyName("performDocumentId")]
        public Guid PerformDocumentId { get; set; }

        [JsonPropertyName("isFileStoreDocument")]
        public bool IsFileStoreDocument { get; set; }

        [JsonPropertyName("acknowledgeOnly")]
        public bool AcknowledgeOnly { get; set; }
    }

    public class FeedbackReply
    {
        public Guid FeedbackDistributionUid { get; set; }
        public Guid FeedbackResponseUid { get; set; }
        public Guid FeedbackQuestionUid { get; set; }
        public string SubjectFirstName { get; set; }
        public string SubjectLastName { get; set; }
        public string SubjectFullName { get; set; }
        public string SubjectDesignation { get; set; }
        public string Topic { get; set; }
        public string Question { get; set; }
        public string RequestorFirstName { get; set; }
        public string RequestorLastName { get; set; }
        public string RequestorFullName { get; set; }
        public string RequestorDesignation { get; set; }
        public DateTime FeedbackRequestDate { get; set; }
        public string Response { get; set; }
    }

    public class WorkflowReply
    {
        public Guid ApprovalRequestToken { get; set; }
        public Guid CheckpointInstanceUid { get; set; }
        public int CheckpointInstanceStatusId { get; set; }
        public string EmployeeFullName { get; set; }
        public string WorkflowDescription { get; set; }
        public int? EmployeeNumber { get; set; }
        public DateTime DateInitiated { get; set; }
        public DateTime? EffectiveOn { get; set; }
        public bool CanApprove { get; set; }
        public List<ApproverReply> Approvers { get; set; }
        public List<PendingDataReply> PendingData { get; set; }
    }

    public class ApproverReply
    {
        public string FullName { get; set; }
        public string RoleName { get; set; }
        public DateTime? DateApprovedOrDenied { get; set; }
        public bool? Approved { get; set; }
        public int SortOrder { get; set; }
    }

    public class PendingDataReply
    {
        public Guid PendingDataUid { get; set; }
        public string FriendlyName { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public string FriendlyOldValue { get; set; }
        public string FriendlyNewValue { get; set; }
        public int Index { get; set; }
    }

    public class AtsCountsReply
    {
        public int ClientID { get; set; }
        public string NewtonCompanyID { get; set; }
        public string ActiveJobs { get; set; }
        public string NewApplicants { get; set; }
        public string CandidatesInOfferStage { get; set; }
    }

    public class TaskActionRequest
    {
        public int TaskAction { get; set; }
        public bool TaskCompleted { get; set; }
        public string TaskType { get; set; }
        public FeedbackAnswer FeedbackResponse { get; set; }
        public WorkflowActionRequest WorkflowAction { get; set; }
    }

    public class FeedbackAnswer
    {
        public Guid TaskId { get; set; }
        public Guid FeedbackDistributionId { get; set; }
        public Guid FeedbackResponseUid { get; set; }
        public Guid FeedbackQuestionUid { get; set; }
        public string Response { get; set; }
    }

    public class WorkflowActionRequest
    {
        public Guid ApprovalRequestToken { get; set; }
    }

    public class AcknowledgeRequest
    {
        public string Signature { get; set; }
        public bool IsAcknowledged { get; set; }
    }

    public class TaskSeedData
    {
        public Dictionary<string, Dictionary<string, bool>> AccessProfiles { get; set; } = new Dictionary<string, Dictionary<string, bool>>();
        public List<SeedUser> Users { get; set; } = new List<SeedUser>();
        public List<SeedTask> Tasks { get; set; } = new List<SeedTask>();
        public List<SeedNotification> Notifications { get; set; } = new List<SeedNotification>();
        public List<SeedDocument> Documents { get; set; } = new List<SeedDocument>();
        public Dictionary<string, string> Partners { get; set; } = new Dictionary<string, string>();
        public AtsCountsReply AtsCounts { get; set; } = new AtsCountsReply();
    }

    public class SeedTask
    {
        public long EmployeeUid { get; set; }
        public int Count { get; set; }
        public int TemplateType { get; set; }
        public string TaskType { get; set; }
        public string EventDescription { get; set; }
        public string TaskDescription { get; set; }
        public string Initiator { get; set; }
        public string InitiatedFor { get; set; }
        public int AssignedDaysAgo { get; set; }
        public int DueInDays { get; set; }
        public string EventUrl { get; set; }
        public bool AcknowledgeOnly { get; set; }
        public string DocumentName { get; set; }
        public string DocumentText { get; set; }
        public SeedFeedback Feedback { get; set; }
        public SeedWorkflow Workflow { get; set; }
    }

    public class SeedFeedback
    {
        public string SubjectFirstName { get; set; }
        public string SubjectLastName { get; set; }
        public string SubjectDesignation { get; set; }
        public string Topic { get; set; }
        public string Question { get; set; }
        public string RequestorFirstName { get; set; }
        public string RequestorLastName { get; set; }
        public string RequestorDesignation { get; set; }
    }

    public class SeedWorkflow
    {
        public string EmployeeFullName { get; set; }
        public int? EmployeeNumber { get; set; }
        public string WorkflowDescription { get; set; }
        public int EffectiveInDays { get; set; }
        public List<ApproverReply> Approvers { get; set; } = new List<ApproverReply>();
        public List<PendingDataReply> Changes { get; set; } = new List<PendingDataReply>();
    }

    public class SeedNotification
    {
        public long EmployeeUid { get; set; }
        public int Count { get; set; }
        public string NotificationType { get; set; }
        public int SentDaysAgo { get; set; }
        public string InitiatedBy { get; set; }
        public string Message { get; set; }
        public string MessageDetail { get; set; }
    }

    public class SeedDocument
    {
        public long EmployeeUid { get; set; }
        public string Name { get; set; }
        public string FileName { get; set; }
        public int CreatedDaysAgo { get; set; }
        public int? UpdatedDaysAgo { get; set; }
        public bool IsFileStoreDocument { get; set; }
        public string Text { get; set; }
    }
}
