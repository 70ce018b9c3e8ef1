using Newtonsoft.Json;

namespace GaldaLia.Classes.Call
{
    public class CheckForAnswerAgoraObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("call_status", NullValueHandling = NullValueHandling.Ignore)]
        public string CallStatus { get; set; }
    }
}
