using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Event
{
    /// <summary>
    /// A list of events.
    /// </summary>
    public class GetEventsObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("events", NullValueHandling = NullValueHandling.Ignore)]
        public List<EventDataObject> Events { get; set; }
    }
}
