using Newtonsoft.Json;

namespace GaldaLia.Classes.Offers
{
    public class CreateOfferObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int ApiStatus { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public OfferDataObject Data { get; set; }
    }
}
