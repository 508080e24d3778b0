using System;
using System.Collections.Generic;
using System.Globalization;

namespace BrideLor
{
	/// <summary>
	/// Wraps one task's details. Required.Default lets any of the three keys be absent, which
	/// leaves that property null.
	/// </summary>
	public class TaskDetailsModel
	{
		[Newtonsoft.Json.JsonProperty(Required = Newtonsoft.Json.Required.Default, PropertyName = "workflowDetails")]
		public CheckpointStateModel WorkflowDetails { get; set; }

		[Newtonsoft.Json.JsonProperty(Required = Newtonsoft.Json.Required.Default, PropertyName = "feedbackDetails")]
		public FeedbackDetailsModel FeedbackDetails { get; set; }

		[Newtonsoft.Json.JsonProperty(Required = Newtonsoft.Json.Required.Default, PropertyName = "acknowledgeOrSignDetails")]
		public Models.TasksAndNotifications.AcknowledgeOrSignModel AcknowledgeOrSignDetails { get; set; }
	}

	public class FeedbackDetailsModel
    {
        public Guid FeedbackDistributionUid { get; set; }
        public Guid FeedbackResponseUid { get; set; }
        public long SubjectEmployeeNumber { get; set; }
        public string SubjectFirstName { get; set; }
        public string SubjectLastName { get; set; }
        public string SubjectFullName { get; set; }
        public string SubjectDesignation { get; set; }
        public string Topic { get; set; }
        public string RequestorFirstName { get; set; }
        public string RequestorLastName { get; set; }
        public string RequestorFullName { get; set; }
        public string RequestorDesignation { get; set; }
        public DateTime FeedbackRequestDate { get; set; }

        /// <summary>
        /// No culture is passed, so the month name follows the current thread culture rather than
        /// BrideLorMainApp.Language.
        /// </summary>
        public string DisplayFeedbackRequestDate => FeedbackRequestDate.ToString("MMMM dd, yyyy");

        /// <summary>
        /// Throws if RequestorFirstName is null. ToUpper also uses the current thread culture.
        /// </summary>
        public string DisplayNoteFrom => $"{ResourceHandler.GetControlValue("NoteFrom")} {RequestorFirstName.ToUpper()}";

        public string Question { get; set; }
        public Guid FeedbackQuestionUid { get; set; }
        public string Response { get; set; }

    }

    /// <summary>
    /// Summary of model response from employee/tasks 
    /// </summary>
    public class CheckpointStateModel
	{
		/// <summary>
		/// The culture is fixed when the instance is created, so a later change to
		/// BrideLorMainApp.Language does not affect it. An unknown culture name throws here.
		/// </summary>
		private readonly CultureInfo _culture = new CultureInfo(BrideLorMainApp.Language);

		public Guid? ApprovalRequestToken { get; set; }

		/// <summary>
		/// ID of the checkpoint instance to approve or cancel
		/// </summary>
		public Guid CheckpointInstanceUid { get; set; }

		/// <summary>
		/// The result of the most recent approval or denial
		/// </summary>
		public CheckpointStatusType CheckpointInstanceStatusId { get; set; }

		public string EmployeeFullName { get; set; }

		public string WorkflowDescription { get; set; }

		public int? EmployeeNumber { get; set; }

		public DateTime DateInitiated { get; set; }

		public bool CanApprove { get; set; }

		public bool CanCancel { get; set; }

		public bool CanReassign { get; set; }

		public bool IsLocked { get; set; }

		public List<CheckpointInstanceApproverDetails> Approvers { get; set; }

		public CheckpointInstanceCancelerDetails Canceler { get; set; }

		public IEnumerable<CheckpointPendingData> PendingData { get; set; }

		public string SubjectDescriptivePrefix { get; set; }

		public DateTime? EffectiveOn { get; set; }

		public Guid? CheckpointInstanceAdditionalKey { get; set; }

		public string CheckpointInstanceAdditionalStatus { get; set; }

		/// <summary>
		/// Null when EffectiveOn is null. "d" is the culture's short date pattern.
		/// </summary>
		public string EffectiveOnDisplay => EffectiveOn?.ToString("d", _culture);
		/// <summary>
		/// "g" gives the culture's short date followed by its short time.
		/// </summary>
		public string FormattedDateInitiated => DateInitiated.ToString("g", _culture);
	}
}
