using System.Collections.Generic;
using GaldaLia.Classes.Posts;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Jobs
{
    public class SearchJobObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<JobInfoObject> Data { get; set; }
    }
}
