using Newtonsoft.Json;
using GaldaLia.Classes.Posts;

namespace GaldaLia.Classes.Global
{
    public class GetPostDataObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("post_data", NullValueHandling = NullValueHandling.Ignore)]
        public PostDataObject PostData { get; set; }
    }
}
