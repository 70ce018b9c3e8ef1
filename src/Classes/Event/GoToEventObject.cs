using Newtonsoft.Json;

namespace GaldaLia.Classes.Event
{
    public class GoToEventObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public string Status { get; set; }

        [JsonProperty("go_status", NullValueHandling = NullValueHandling.Ignore)]
        public string GoStatus { get; set; }
    }
}
