using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Global
{
    public class FetchCommonThingsObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<UserDataObject> Data { get; set; }
    }
}
