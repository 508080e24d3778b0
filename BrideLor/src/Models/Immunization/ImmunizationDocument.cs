using System;
using Newtonsoft.Json;

namespace BrideLor.Models.Immunization
{
    /// <summary>
    /// A file attached to an immunization record. A new upload has no Id and carries its content
    /// in File (base64url).
    /// </summary>
    public class ImmunizationDocument
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("fileName")]
        public string FileName { get; set; }

        [JsonProperty("fileUrl")]
        public string FileUrl { get; set; }

        [JsonProperty("file")]
        public string File { get; set; }

        public bool IsImageFile
        {
            get
            {
                var name = (FileName ?? string.Empty).ToLowerInvariant();
                return name.EndsWith(".png", StringComparison.Ordinal) || name.EndsWith(".jpg", StringComparison.Ordinal) || name.EndsWith(".jpeg", StringComparison.Ordinal);
            }
        }
    }
}
