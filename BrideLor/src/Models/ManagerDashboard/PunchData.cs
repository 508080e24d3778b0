/*
 * Models one punch read from JSON and gives it value identity. Equals and GetHashCode both use
 * only PunchId, so collections and lookups treat two objects with the same PunchId as one punch
 * even when their times or status differ. The two formatted properties render PunchDateTime in the
 * culture named by BrideLorMainApp.Language.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;

namespace BrideLor.Models.ManagerDashboard
{
    /// <summary>
    /// One punch: a missed-punch request the manager approves or denies, or a punch the manager
    /// adds. Two instances are equal when they have the same PunchId.
    /// </summary>
    public class PunchData
    {
        [JsonProperty("punchId")]
        public Guid PunchId { get; set; }

        [JsonProperty("clientId")]
        public int ClientId { get; set; }

        [JsonProperty("employeeUid")]
        public long EmployeeUid { get; set; }

        [JsonProperty("departmentUid")]
        public long DepartmentUid { get; set; }

        [JsonProperty("punchDateTime")]
        public DateTime PunchDateTime { get; set; }

        [JsonProperty("punchActivityTypeId")]
        public byte PunchActivityTypeId { get; set; }

        [JsonProperty("punchSourceTypeId")]
        public byte PunchSourceTypeId { get; set; }

        [JsonProperty("punchStatusTypeId")]
        public byte PunchStatusTypeId { get; set; }

        [JsonProperty("isTransfer")]
        public bool IsTransfer { get; set; }

        [JsonProperty("note")]
        public PunchNote Note { get; set; }

        [JsonProperty("laborAssociations")]
        public List<LaborAssociation> LaborAssociations { get; set; }

        /// <summary>
        /// A new CultureInfo is built on each read. In the pattern, dd pads the day to two digits
        /// and h is an unpadded 12-hour clock, so 14:05 shows as "2:05 PM".
        /// </summary>
        public string FormattedPunchDateTime => PunchDateTime.ToString("ddd, MMM dd h:mm tt", new CultureInfo(BrideLorMainApp.Language));

        public string FormattedPunchTime => PunchDateTime.ToString("h:mm tt", new CultureInfo(BrideLorMainApp.Language));

        public override bool Equals(object obj)
        {
            // A null or any other type fails the pattern test, so both compare as not equal.
            return obj is PunchData other && other.PunchId == PunchId;
        }

        public override int GetHashCode()
        {
            // Must stay on PunchId alone to match Equals. Hashing more fields would give equal
            // punches different hash codes and break dictionary and set lookups.
            return PunchId.GetHashCode();
        }
    }
}
