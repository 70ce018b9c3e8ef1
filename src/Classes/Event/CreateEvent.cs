using Newtonsoft.Json;

namespace GaldaLia.Classes.Event
{
    public class CreateEvent
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public EventDataObject Data { get; set; }
    }
}
