using Newtonsoft.Json;

namespace GaldaLia.Classes.Product
{
    public class CreateProductObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("product_id", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductId { get; set; }
    }
}
