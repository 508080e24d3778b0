using Newtonsoft.Json;

namespace BrideLor.Models.CompanyNews
{
    /// <summary>
    /// A file attached to an article.
    /// </summary>
    public class ArticleAttachment
    {
        [JsonProperty("fileName")]
        public string FileName { get; set; }
    }
}
