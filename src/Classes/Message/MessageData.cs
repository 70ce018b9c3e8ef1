using Newtonsoft.Json;

namespace GaldaLia.Classes.Message
{
    /// <summary>
    /// One chat message: its id, sender, receiver and text.
    /// </summary>
    public class MessageData
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("from_id", NullValueHandling = NullValueHandling.Ignore)]
        public string FromId { get; set; }

        [JsonProperty("to_id", NullValueHandling = NullValueHandling.Ignore)]
        public string ToId { get; set; }

        [JsonProperty("group_id", NullValueHandling = NullValueHandling.Ignore)]
        public string GroupId { get; set; }

        [JsonProperty("page_id", NullValueHandling = NullValueHandling.Ignore)]
        public string PageId { get; set; }

        [JsonProperty("text", NullValueHandling = NullValueHandling.Ignore)]
        public string Text { get; set; }

        [JsonProperty("time", NullValueHandling = NullValueHandling.Ignore)]
        public string Time { get; set; }
    }
}
