/*
 * Mirrors one in-and-out punch pair from the time card JSON. Each side carries its own time,
 * original time, activity, department, transfer flag, note, status and edited flag. The class
 * holds data only: it computes nothing and does not check how the in side relates to the out side.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrideLor.Models.ManagerDashboard
{
    /// <summary>
    /// An in punch and its out punch on a time card day, with the hours they make. Sent back as
    /// is when the manager edits or deletes one of the two punches.
    /// </summary>
    public class PunchPair
    {
        [JsonProperty("punchPairId")]
        public Guid PunchPairId { get; set; }

        /// <summary>
        /// These rounded times arrive already formatted as text; they are not derived here from the
        /// DateTime properties.
        /// </summary>
        [JsonProperty("displayInRoundedPunchDateTime")]
        public string DisplayInRoundedPunchDateTime { get; set; }

        [JsonProperty("displayOutRoundedPunchDateTime")]
        public string DisplayOutRoundedPunchDateTime { get; set; }

        /// <summary>
        /// Starts as an empty list, so Hours can be enumerated when the reply omits the field. A
        /// reply that sends null still sets it to null.
        /// </summary>
        [JsonProperty("hours")]
        public List<Hour> Hours { get; set; } = new List<Hour>();

        [JsonProperty("inPunchDateTime")]
        public DateTime InPunchDateTime { get; set; }

        [JsonProperty("inOriginalPunchDateTime")]
        public DateTime InOriginalPunchDateTime { get; set; }

        /// <summary>
        /// Nullable, unlike PunchData.PunchActivityTypeId, so a missing activity or department
        /// reads as null rather than zero.
        /// </summary>
        [JsonProperty("inPunchActivityTypeId")]
        public byte? InPunchActivityTypeId { get; set; }

        [JsonProperty("inPunchDepartmentUid")]
        public long? InPunchDepartmentUid { get; set; }

        [JsonProperty("inPunchIsDepartmentTransfer")]
        public bool InPunchIsDepartmentTransfer { get; set; }

        [JsonProperty("inPunchNote")]
        public string InPunchNote { get; set; }

        /// <summary>
        /// A plain byte, so it becomes 0 when the reply omits it.
        /// </summary>
        [JsonProperty("inStatus")]
        public byte InStatus { get; set; }

        [JsonProperty("inPunchIsEdited")]
        public bool InPunchIsEdited { get; set; }

        [JsonProperty("outPunchDateTime")]
        public DateTime OutPunchDateTime { get; set; }

        [JsonProperty("outOriginalPunchDateTime")]
        public DateTime OutOriginalPunchDateTime { get; set; }

        [JsonProperty("outPunchActivityTypeId")]
        public byte? OutPunchActivityTypeId { get; set; }

        [JsonProperty("outPunchDepartmentUid")]
        public long? OutPunchDepartmentUid { get; set; }

        [JsonProperty("outPunchIsDepartmentTransfer")]
        public bool OutPunchIsDepartmentTransfer { get; set; }

        [JsonProperty("outPunchNote")]
        public string OutPunchNote { get; set; }

        [JsonProperty("outStatus")]
        public byte OutStatus { get; set; }

        [JsonProperty("outPunchIsEdited")]
        public bool OutPunchIsEdited { get; set; }

        /// <summary>
        /// Has no default, unlike Hours, so it stays null when the reply omits it.
        /// </summary>
        [JsonProperty("laborPunchAssociation")]
        public List<LaborAssociation> LaborPunchAssociation { get; set; }
    }
}
