using Newtonsoft.Json;

namespace GaldaLia.Classes.Event
{
    public class InterestEventObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("interest_status", NullValueHandling = NullValueHandling.Ignore)]
        public string InterestStatus { get; set; }
    }
}
