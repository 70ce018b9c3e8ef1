using Newtonsoft.Json;

namespace GaldaLia.Classes.Articles
{
    public class ReactionBlogCommentObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("reactions", NullValueHandling = NullValueHandling.Ignore)]
        public string Reactions { get; set; }
    }
}
