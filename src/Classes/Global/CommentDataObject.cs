using Newtonsoft.Json;

namespace GaldaLia.Classes.Global
{
    /// <summary>
    /// A comment or reply on a movie or an article: its id, what it is on, its author and text.
    /// </summary>
    public class CommentDataObject
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("comment_id", NullValueHandling = NullValueHandling.Ignore)]
        public string CommentId { get; set; }

        [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
        public string UserId { get; set; }

        [JsonProperty("text", NullValueHandling = NullValueHandling.Ignore)]
        public string Text { get; set; }
    }
}
