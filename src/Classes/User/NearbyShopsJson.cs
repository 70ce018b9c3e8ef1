/*
 * Models a reply listing nearby shops: NearbyShopsObject wraps an api_status and a data array of
 * NearbyShopsDataObject entries. Each entry pairs a page id and a product id with the page's
 * PageDataObject and a product value.
 */
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Posts;

namespace GaldaLia.Classes.User
{
    public class NearbyShopsDataObject
    {
        [Newtonsoft.Json.JsonProperty("page_id", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PageId { get; set; }

        [Newtonsoft.Json.JsonProperty("product_id", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ProductId { get; set; }

        [Newtonsoft.Json.JsonProperty("page_data", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public PageDataObject PageData { get; set; }

        /// <summary>
        /// Product is read from the JSON key job, the same key the nearby-business entries use, and
        /// ProductUnionConverter turns its value into a nullable ProductUnion.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("job", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(ProductUnionConverter))]
        public ProductUnion? Product { get; set; }
    }

    public class NearbyShopsObject
    {
        /// <summary>
        /// Status Code
        /// 200 = 
        /// </summary>
        [Newtonsoft.Json.JsonProperty("api_status", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long ApiStatus { get; set; }

        [Newtonsoft.Json.JsonProperty("data", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.List<NearbyShopsDataObject> Data { get; set; }
    }
}
