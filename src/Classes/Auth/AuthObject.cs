using Newtonsoft.Json;

namespace GaldaLia.Classes.Auth
{
    /// <summary>
    /// A session that signing in or confirming an account answers: its token and the user's id.
    /// </summary>
    public class AuthObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("access_token", NullValueHandling = NullValueHandling.Ignore)]
        public string AccessToken { get; set; }

        [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
        public string UserId { get; set; }
    }
}
