using Newtonsoft.Json;

namespace GaldaLia.Classes.GroupChat
{
    /// <summary>
    /// A group chat: its id, owner, name, avatar and members (their ids, comma-separated).
    /// </summary>
    public class GroupChatDataObject
    {
        [JsonProperty("group_id", NullValueHandling = NullValueHandling.Ignore)]
        public string GroupId { get; set; }

        [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
        public string UserId { get; set; }

        [JsonProperty("group_name", NullValueHandling = NullValueHandling.Ignore)]
        public string GroupName { get; set; }

        [JsonProperty("avatar", NullValueHandling = NullValueHandling.Ignore)]
        public string Avatar { get; set; }

        [JsonProperty("parts", NullValueHandling = NullValueHandling.Ignore)]
        public string Parts { get; set; }
    }
}
