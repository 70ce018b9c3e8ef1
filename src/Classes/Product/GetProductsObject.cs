using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Product
{
    /// <summary>
    /// A list of products of the market.
    /// </summary>
    public class GetProductsObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("products", NullValueHandling = NullValueHandling.Ignore)]
        public List<ProductDataObject> Products { get; set; }
    }
}
