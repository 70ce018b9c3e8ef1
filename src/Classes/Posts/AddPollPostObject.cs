using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Posts
{
    public class AddPollPostObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("votes", NullValueHandling = NullValueHandling.Ignore)]
        public List<PollAnswers> Votes { get; set; }
    }
}
