using System.Collections.Generic;
using GaldaLia.Classes.Global;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Articles
{
    public class ReactionBlogCommentObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("reactions", NullValueHandling = NullValueHandling.Ignore)]
        public string Reactions { get; set; }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get; set; }

        [JsonProperty("code", NullValueHandling = NullValueHandling.Ignore)]
        public string Code { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<CommentDataObject> Data { get; set; }
    }
}
