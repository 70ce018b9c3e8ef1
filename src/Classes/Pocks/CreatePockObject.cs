using Newtonsoft.Json;

namespace GaldaLia.Classes.Pocks
{
    public class CreatePockObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("poke_id", NullValueHandling = NullValueHandling.Ignore)]
        public string PokeId { get; set; }
    }
}
