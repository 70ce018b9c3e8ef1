using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Offers
{
    public class FetchOffersObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int ApiStatus { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<OfferDataObject> Data { get; set; }
    }
}
