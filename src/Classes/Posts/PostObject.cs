using Newtonsoft.Json;

namespace GaldaLia.Classes.Posts
{
    /// <summary>
    /// One post.
    /// </summary>
    public class PostObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("post_data", NullValueHandling = NullValueHandling.Ignore)]
        public PostDataObject PostData { get; set; }
    }
}
