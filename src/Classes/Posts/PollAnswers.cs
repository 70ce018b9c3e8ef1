using Newtonsoft.Json;

namespace GaldaLia.Classes.Posts
{
    public class PollAnswers
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("text", NullValueHandling = NullValueHandling.Ignore)]
        public string Answer { get; set; }

        [JsonProperty("votes", NullValueHandling = NullValueHandling.Ignore)]
        public string Votes { get; set; }
    }
}
