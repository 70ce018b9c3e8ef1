using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Comments
{
    public class CommentObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<CommentDataObject> Data { get; set; }

        public class CommentDataObject
        {
            [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
            public string Id { get; set; }

            [JsonProperty("post_id", NullValueHandling = NullValueHandling.Ignore)]
            public string PostId { get; set; }

            [JsonProperty("comment_id", NullValueHandling = NullValueHandling.Ignore)]
            public string CommentId { get; set; }

            [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
            public string UserId { get; set; }

            [JsonProperty("text", NullValueHandling = NullValueHandling.Ignore)]
            public string Text { get; set; }
        }
    }
}
