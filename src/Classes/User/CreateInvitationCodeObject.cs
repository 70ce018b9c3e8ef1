using Newtonsoft.Json;

namespace GaldaLia.Classes.User
{
    /// <summary>
    /// The answer to creating an invitation code: the call's status and the new code.
    /// </summary>
    public class CreateInvitationCodeObject
    {
        /// <summary>
        /// Nullable, so a missing or null api_status stays null and is not read as 0.
        /// </summary>
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public long? Status { get; set; }

        [JsonProperty("code", NullValueHandling = NullValueHandling.Ignore)]
        public string Code { get; set; }
    }
}
