using Newtonsoft.Json;

namespace GaldaLia.Classes.Auth
{
    /// <summary>
    /// A message instead of a session: the account waits for its confirmation, or was not made.
    /// </summary>
    public class AuthMessageObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public string Status { get; set; }

        [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
        public string UserId { get; set; }
    }
}
