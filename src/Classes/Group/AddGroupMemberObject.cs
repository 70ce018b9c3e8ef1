using Newtonsoft.Json;

namespace GaldaLia.Classes.Group
{
    /// <summary>
    /// The answer to adding a user to a group.
    /// </summary>
    public class AddGroupMemberObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public string ApiStatus { get; set; }
    }
}
