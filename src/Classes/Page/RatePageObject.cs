using Newtonsoft.Json;

namespace GaldaLia.Classes.Page
{
    public class RatePageObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("val", NullValueHandling = NullValueHandling.Ignore)]
        public string Val { get; set; }
    }
}
