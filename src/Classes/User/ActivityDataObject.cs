using Newtonsoft.Json;

namespace GaldaLia.Classes.User
{
    /// <summary>
    /// One activity of a user: what was done, to which post, and when.
    /// </summary>
    public class ActivityDataObject
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
        public string UserId { get; set; }

        [JsonProperty("post_id", NullValueHandling = NullValueHandling.Ignore)]
        public string PostId { get; set; }

        [JsonProperty("activity_type", NullValueHandling = NullValueHandling.Ignore)]
        public string ActivityType { get; set; }

        [JsonProperty("time", NullValueHandling = NullValueHandling.Ignore)]
        public string Time { get; set; }
    }
}
