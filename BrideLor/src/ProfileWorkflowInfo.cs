using System;
using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// A pending change workflow on part of a profile; no CheckpointInstanceUid means none.
    /// </summary>
    public class ProfileWorkflowInfo
    {
        [JsonProperty("checkpointInstanceUid")]
        public Guid? CheckpointInstanceUid { get; set; }
    }
}
