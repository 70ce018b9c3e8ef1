using System.Collections.Generic;
using GaldaLia.Classes.Message;
using Newtonsoft.Json;

namespace GaldaLia.Classes.GroupChat
{
    public class GroupSendMessageObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<MessageData> Data { get; set; }
    }
}
