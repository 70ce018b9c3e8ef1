using Newtonsoft.Json;

namespace GaldaLia.Classes.Product
{
    /// <summary>
    /// A product of the market: its id, seller and the fields that its create request sends.
    /// </summary>
    public class ProductDataObject
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
        public string UserId { get; set; }

        [JsonProperty("product_title", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductTitle { get; set; }

        [JsonProperty("product_description", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductDescription { get; set; }

        [JsonProperty("product_category", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductCategory { get; set; }

        [JsonProperty("product_price", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductPrice { get; set; }

        [JsonProperty("product_location", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductLocation { get; set; }

        [JsonProperty("product_type", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductType { get; set; }

        [JsonProperty("product_currency", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductCurrency { get; set; }
    }
}
