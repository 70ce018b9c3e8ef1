using GaldaLia.Classes.Message;
using Newtonsoft.Json;

namespace GaldaLia.Classes.GroupChat
{
    public class GroupMessagesByIdObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int ApiStatus { get; set; }

        [JsonProperty("message_data", NullValueHandling = NullValueHandling.Ignore)]
        public MessageData MessageData { get; set; }
    }
}
