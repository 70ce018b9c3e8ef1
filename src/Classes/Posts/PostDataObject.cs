using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Posts
{
    /// <summary>
    /// A post as the site sends it: its id, publisher and the fields that its create requests send.
    /// </summary>
    public class PostDataObject
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("post_id", NullValueHandling = NullValueHandling.Ignore)]
        public string PostId { get; set; }

        [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
        public string UserId { get; set; }

        [JsonProperty("text", NullValueHandling = NullValueHandling.Ignore)]
        public string Text { get; set; }

        [JsonProperty("page_id", NullValueHandling = NullValueHandling.Ignore)]
        public string PageId { get; set; }

        [JsonProperty("group_id", NullValueHandling = NullValueHandling.Ignore)]
        public string GroupId { get; set; }

        [JsonProperty("event_id", NullValueHandling = NullValueHandling.Ignore)]
        public string EventId { get; set; }

        [JsonProperty("postPrivacy", NullValueHandling = NullValueHandling.Ignore)]
        public string PostPrivacy { get; set; }

        [JsonProperty("feeling_type", NullValueHandling = NullValueHandling.Ignore)]
        public string FeelingType { get; set; }

        [JsonProperty("feeling", NullValueHandling = NullValueHandling.Ignore)]
        public string Feeling { get; set; }

        [JsonProperty("location", NullValueHandling = NullValueHandling.Ignore)]
        public string Location { get; set; }

        [JsonProperty("color_id", NullValueHandling = NullValueHandling.Ignore)]
        public string ColorId { get; set; }

        [JsonProperty("album_name", NullValueHandling = NullValueHandling.Ignore)]
        public string AlbumName { get; set; }

        [JsonProperty("parent_id", NullValueHandling = NullValueHandling.Ignore)]
        public string ParentId { get; set; }

        [JsonProperty("stream_name", NullValueHandling = NullValueHandling.Ignore)]
        public string StreamName { get; set; }

        [JsonProperty("live_time", NullValueHandling = NullValueHandling.Ignore)]
        public string LiveTime { get; set; }

        [JsonProperty("album_photos", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> AlbumPhotos { get; set; }

        [JsonProperty("poll_options", NullValueHandling = NullValueHandling.Ignore)]
        public List<PollAnswers> PollOptions { get; set; }
    }
}
