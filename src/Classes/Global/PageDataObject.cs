using Newtonsoft.Json;

namespace GaldaLia.Classes.Global
{
    /// <summary>
    /// A page as the site sends it: its id, owner and the fields that its create and update requests send.
    /// </summary>
    public class PageDataObject
    {
        [JsonProperty("page_id", NullValueHandling = NullValueHandling.Ignore)]
        public string PageId { get; set; }

        [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
        public string UserId { get; set; }

        [JsonProperty("page_name", NullValueHandling = NullValueHandling.Ignore)]
        public string PageName { get; set; }

        [JsonProperty("page_title", NullValueHandling = NullValueHandling.Ignore)]
        public string PageTitle { get; set; }

        [JsonProperty("page_description", NullValueHandling = NullValueHandling.Ignore)]
        public string PageDescription { get; set; }

        [JsonProperty("page_category", NullValueHandling = NullValueHandling.Ignore)]
        public string PageCategory { get; set; }

        [JsonProperty("rating", NullValueHandling = NullValueHandling.Ignore)]
        public string Rating { get; set; }

        [JsonProperty("avatar", NullValueHandling = NullValueHandling.Ignore)]
        public string Avatar { get; set; }

        [JsonProperty("cover", NullValueHandling = NullValueHandling.Ignore)]
        public string Cover { get; set; }

        [JsonProperty("boosted", NullValueHandling = NullValueHandling.Ignore)]
        public string Boosted { get; set; }
    }
}
