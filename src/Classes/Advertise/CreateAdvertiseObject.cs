using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Advertise
{
    public class CreateAdvertiseObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        /// <summary>The ad as the site keeps it: the fields its create request sent, its id and image.</summary>
        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public Dictionary<string, string> Data { get; set; }
    }
}
