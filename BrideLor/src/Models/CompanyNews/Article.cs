/*
 * Carries one company news article from the JSON service to the news views, with its publish dates
 * nested in their own object.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrideLor.Models.CompanyNews
{
    /// <summary>
    /// A company news article, as listed and as shown in full.
    /// </summary>
    public class Article
    {
        [JsonProperty("articleId")]
        public Guid ArticleId { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("body")]
        public string Body { get; set; }

        [JsonProperty("imageUrl")]
        public string ImageUrl { get; set; }

        /// <summary>
        /// Starts as an empty ArticlePublishDates, so a reply that omits publishDates still leaves
        /// a non-null object for StartDateDisplay.
        /// </summary>
        [JsonProperty("publishDates")]
        public ArticlePublishDates PublishDates { get; set; } = new ArticlePublishDates();

        /// <summary>
        /// Has no default, so it stays null when the reply omits attachments.
        /// </summary>
        [JsonProperty("attachments")]
        public List<ArticleAttachment> Attachments { get; set; }
    }
}
