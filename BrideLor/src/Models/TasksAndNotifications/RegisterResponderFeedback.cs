using System;
using Newtonsoft.Json;

namespace BrideLor.Models.TasksAndNotifications
{
    /// <summary>
    /// The employee's answer to a feedback request, sent when the task is completed.
    /// </summary>
    public class RegisterResponderFeedback
    {
        [JsonProperty("taskId")]
        public Guid TaskId { get; set; }

        [JsonProperty("feedbackDistributionId")]
        public Guid FeedbackDistributionId { get; set; }

        [JsonProperty("feedbackResponseUid")]
        public Guid FeedbackResponseUid { get; set; }

        [JsonProperty("feedbackQuestionUid")]
        public Guid FeedbackQuestionUid { get; set; }

        [JsonProperty("response")]
        public string Response { get; set; }
    }
}
