using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Games
{
    public class FetchGamesObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public string Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<GameDataObject> Data { get; set; }
    }
}
