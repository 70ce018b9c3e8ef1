using Newtonsoft.Json;

namespace GaldaLia.Classes.Games
{
    public class GameDataObject
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("game_name", NullValueHandling = NullValueHandling.Ignore)]
        public string GameName { get; set; }

        [JsonProperty("game_link", NullValueHandling = NullValueHandling.Ignore)]
        public string GameLink { get; set; }
    }
}
