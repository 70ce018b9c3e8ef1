using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Page
{
    public class ReviewsPageObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<ReviewDataObject> Data { get; set; }

        public class ReviewDataObject
        {
            [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
            public string Id { get; set; }

            [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
            public string UserId { get; set; }

            [JsonProperty("val", NullValueHandling = NullValueHandling.Ignore)]
            public string Val { get; set; }

            [JsonProperty("text", NullValueHandling = NullValueHandling.Ignore)]
            public string Text { get; set; }
        }
    }
}
