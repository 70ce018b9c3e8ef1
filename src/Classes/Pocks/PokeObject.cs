using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Pocks
{
    public class PokeObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<PokeDataObject> Data { get; set; }

        public class PokeDataObject
        {
            [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
            public string Id { get; set; }

            [JsonProperty("send_user_id", NullValueHandling = NullValueHandling.Ignore)]
            public string SendUserId { get; set; }

            [JsonProperty("received_user_id", NullValueHandling = NullValueHandling.Ignore)]
            public string ReceivedUserId { get; set; }
        }
    }
}
