using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldaLia.Classes.GroupChat
{
    public class GroupListObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<GroupChatDataObject> Data { get; set; }
    }
}
