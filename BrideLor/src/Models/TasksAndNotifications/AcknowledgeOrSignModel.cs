using System;
using Newtonsoft.Json;

namespace BrideLor.Models.TasksAndNotifications
{
    /// <summary>
    /// Details of a task that asks the employee to acknowledge or sign a document.
    /// </summary>
    public class AcknowledgeOrSignModel
    {
        [JsonProperty("performDocumentId")]
        public Guid PerformDocumentId { get; set; }

        [JsonProperty("isFileStoreDocument")]
        public bool IsFileStoreDocument { get; set; }

        /// <summary>
        /// True when the document only needs an acknowledgement, no signature.
        /// </summary>
        [JsonProperty("acknowledgeOnly")]
        public bool AcknowledgeOnly { get; set; }
    }
}
