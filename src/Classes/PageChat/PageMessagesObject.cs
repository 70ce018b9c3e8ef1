using System.Collections.Generic;
using GaldaLia.Classes.Message;
using Newtonsoft.Json;

namespace GaldaLia.Classes.PageChat
{
    /// <summary>
    /// The messages of a page chat.
    /// </summary>
    public class PageMessagesObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<MessageData> Data { get; set; }
    }
}
