using System.Collections.Generic;
using GaldaLia.Classes.Message;
using Newtonsoft.Json;

namespace GaldaLia.Classes.GroupChat
{
    /// <summary>
    /// The messages of a group chat.
    /// </summary>
    public class GroupMessagesObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<MessageData> Data { get; set; }
    }
}
