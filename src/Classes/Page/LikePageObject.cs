using Newtonsoft.Json;

namespace GaldaLia.Classes.Page
{
    public class LikePageObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("like_status", NullValueHandling = NullValueHandling.Ignore)]
        public string LikeStatus { get; set; }
    }
}
