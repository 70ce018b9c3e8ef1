using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Articles
{
    public class GetUsersArticlesObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("articles", NullValueHandling = NullValueHandling.Ignore)]
        public List<ArticleDataObject> Articles { get; set; }
    }
}
