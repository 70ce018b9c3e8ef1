using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Posts
{
    public class CheckCommentsLiveObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("comments", NullValueHandling = NullValueHandling.Ignore)]
        public List<CommentObject> Comments { get; set; }

        public class CommentObject
        {
            [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
            public string Id { get; set; }

            [JsonProperty("text", NullValueHandling = NullValueHandling.Ignore)]
            public string Text { get; set; }
        }
    }
}
