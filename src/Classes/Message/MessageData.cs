using Newtonsoft.Json;

namespace GaldaLia.Classes.Message
{
    /// <summary>
    /// One chat message: its id, sender, receiver, text and what the send request can carry.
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

        [JsonProperty("media", NullValueHandling = NullValueHandling.Ignore)]
        public string Media { get; set; }

        [JsonProperty("contact", NullValueHandling = NullValueHandling.Ignore)]
        public string Contact { get; set; }

        [JsonProperty("sticker_id", NullValueHandling = NullValueHandling.Ignore)]
        public string StickerId { get; set; }

        [JsonProperty("image_url", NullValueHandling = NullValueHandling.Ignore)]
        public string ImageUrl { get; set; }

        [JsonProperty("media_file", NullValueHandling = NullValueHandling.Ignore)]
        public string MediaFile { get; set; }

        [JsonProperty("message_sticker_id", NullValueHandling = NullValueHandling.Ignore)]
        public string MessageStickerId { get; set; }

        [JsonProperty("gif", NullValueHandling = NullValueHandling.Ignore)]
        public string Gif { get; set; }

        [JsonProperty("gif_url", NullValueHandling = NullValueHandling.Ignore)]
        public string GifUrl { get; set; }

        [JsonProperty("product_id", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductId { get; set; }

        [JsonProperty("story_id", NullValueHandling = NullValueHandling.Ignore)]
        public string StoryId { get; set; }

        [JsonProperty("lat", NullValueHandling = NullValueHandling.Ignore)]
        public string Lat { get; set; }

        [JsonProperty("lng", NullValueHandling = NullValueHandling.Ignore)]
        public string Lng { get; set; }

        [JsonProperty("reply_id", NullValueHandling = NullValueHandling.Ignore)]
        public string ReplyId { get; set; }

        [JsonProperty("message_hash_id", NullValueHandling = NullValueHandling.Ignore)]
        public string MessageHashId { get; set; }

        [JsonProperty("reaction", NullValueHandling = NullValueHandling.Ignore)]
        public string Reaction { get; set; }

        [JsonProperty("pin", NullValueHandling = NullValueHandling.Ignore)]
        public string Pin { get; set; }

        [JsonProperty("fav", NullValueHandling = NullValueHandling.Ignore)]
        public string Fav { get; set; }
    }
}
