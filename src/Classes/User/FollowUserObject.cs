using Newtonsoft.Json;

namespace GaldaLia.Classes.User
{
    public class FollowUserObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        /// <summary>
        /// A null follow_status is skipped and leaves this null, while Status stays 0.
        /// </summary>
        [JsonProperty("follow_status", NullValueHandling = NullValueHandling.Ignore)]
        public string FollowStatus { get; set; }
    }
}
