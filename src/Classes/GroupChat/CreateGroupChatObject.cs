using Newtonsoft.Json;

namespace GaldaLia.Classes.GroupChat
{
    public class CreateGroupChatObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public GroupChatDataObject Data { get; set; }
    }
}
