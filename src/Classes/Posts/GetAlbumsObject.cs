using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Posts
{
    public class GetAlbumsObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<PostDataObject> Data { get; set; }
    }
}
