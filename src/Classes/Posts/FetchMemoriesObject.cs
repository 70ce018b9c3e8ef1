using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Posts
{
    /// <summary>
    /// The user's posts of this day in earlier years.
    /// </summary>
    public class FetchMemoriesObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int ApiStatus { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<PostDataObject> Data { get; set; }
    }
}
