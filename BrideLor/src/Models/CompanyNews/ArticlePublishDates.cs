using System;
using Newtonsoft.Json;

namespace BrideLor.Models.CompanyNews
{
    /// <summary>
    /// When an article is published; StartDateDisplay is the humanized start date the views show.
    /// </summary>
    public class ArticlePublishDates
    {
        [JsonProperty("startDate")]
        public DateTime? StartDate { get; set; }

        [JsonIgnore]
        public string StartDateDisplay { get; set; }
    }
}
