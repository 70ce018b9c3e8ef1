using Newtonsoft.Json;

namespace GaldaLia.Classes.Posts
{
    public class CreateAlbumObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public PostDataObject Data { get; set; }
    }
}
