using System;
using Newtonsoft.Json;

namespace BrideLor.Models.TasksAndNotifications
{
    /// <summary>
    /// The workflow step a task action approves or denies.
    /// </summary>
    public class CheckpointInstanceAction
    {
        [JsonProperty("approvalRequestToken")]
        public Guid ApprovalRequestToken { get; set; }
    }
}
