using Newtonsoft.Json;

namespace GaldaLia.Classes.Event
{
    /// <summary>
    /// An event: its id, organizer and the fields that its create and edit requests send.
    /// </summary>
    public class EventDataObject
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
        public string UserId { get; set; }

        [JsonProperty("event_name", NullValueHandling = NullValueHandling.Ignore)]
        public string EventName { get; set; }

        [JsonProperty("event_location", NullValueHandling = NullValueHandling.Ignore)]
        public string EventLocation { get; set; }

        [JsonProperty("event_description", NullValueHandling = NullValueHandling.Ignore)]
        public string EventDescription { get; set; }

        [JsonProperty("event_start_date", NullValueHandling = NullValueHandling.Ignore)]
        public string EventStartDate { get; set; }

        [JsonProperty("event_start_time", NullValueHandling = NullValueHandling.Ignore)]
        public string EventStartTime { get; set; }

        [JsonProperty("event_end_date", NullValueHandling = NullValueHandling.Ignore)]
        public string EventEndDate { get; set; }

        [JsonProperty("event_end_time", NullValueHandling = NullValueHandling.Ignore)]
        public string EventEndTime { get; set; }
    }
}
