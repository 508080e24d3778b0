using Newtonsoft.Json;

namespace BrideLor.Models.TasksAndNotifications
{
    /// <summary>
    /// Body of the complete-task call: the action taken and, by task type, the feedback answer or
    /// the workflow step.
    /// </summary>
    public class TaskActionBody
    {
        [JsonProperty("taskAction")]
        public TaskAction TaskAction { get; set; }

        [JsonProperty("taskCompleted")]
        public bool TaskCompleted { get; set; }

        [JsonProperty("taskType")]
        public string TaskType { get; set; }

        [JsonProperty("feedbackResponse")]
        public RegisterResponderFeedback FeedbackResponse { get; set; }

        [JsonProperty("workflowAction")]
        public CheckpointInstanceAction WorkflowAction { get; set; }
    }
}
