using System.Collections.Generic;
using GaldaLia.Classes.Message;
using Newtonsoft.Json;

namespace GaldaLia.Classes.PageChat
{
    public class PageSendMessageObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<MessageData> Data { get; set; }
    }
}
