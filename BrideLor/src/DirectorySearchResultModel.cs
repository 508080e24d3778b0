/*
 * Holds one directory search hit as read by Json.NET, together with its place in a parent/child
 * tree: its parent node and the counts of its direct and total children.
 */
using Newtonsoft.Json;
using System;

namespace BrideLor
{
    public class DirectorySearchResultModel
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("parentNodeId")]
        public string ParentNodeId { get; set; }

        [JsonProperty("employeeId")]
        public string EmployeeId { get; set; }

        [JsonProperty("type")]
        public long Type { get; set; }

        [JsonProperty("directChildCount")]
        public long DirectChildCount { get; set; }

        [JsonProperty("allChildCount")]
        public long AllChildCount { get; set; }

        /// <summary>
        /// Typed as Object, so Json.NET stores whatever token arrives: a string or number as that
        /// value, a JSON object as a JObject, and null as null.
        /// </summary>
        [JsonProperty("circularReferenceId")]
        public Object CircularReferenceId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// This property has no attribute, so Json.NET still matches it by its own name if the
        /// payload holds such a key.
        /// </summary>
        public string BoldSearchTerm { get; set; }

        /// <summary>
        /// Like CircularReferenceId, this is Object, so callers must check its runtime type before
        /// reading it as text.
        /// </summary>
        [JsonProperty("jobTitle")]
        public Object JobTitle { get; set; }

        [JsonProperty("clientId")]
        public long ClientId { get; set; }

        [JsonProperty("employeeUid")]
        public long EmployeeUid { get; set; }

        [JsonProperty("managerType")]
        public long ManagerType { get; set; }

        [JsonProperty("hasProfilePicture")]
        public Boolean HasProfilePicture { get; set; }

        [JsonProperty("profilePictureUrl")]
        public string ProfilePictureUrl { get; set; }
    }

}
