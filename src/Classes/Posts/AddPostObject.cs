using Newtonsoft.Json;

namespace GaldaLia.Classes.Posts
{
    public class AddPostObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int ApiStatus { get; set; }

        [JsonProperty("post_data", NullValueHandling = NullValueHandling.Ignore)]
        public PostDataObject PostData { get; set; }
    }
}
