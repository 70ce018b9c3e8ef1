using Newtonsoft.Json;

namespace GaldaLia.Classes.Articles
{
    public class GetArticlesObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("article", NullValueHandling = NullValueHandling.Ignore)]
        public ArticleDataObject Article { get; set; }
    }
}
