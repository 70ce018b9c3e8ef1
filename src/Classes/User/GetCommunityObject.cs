using System.Collections.Generic;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;

namespace GaldaLia.Classes.User
{
    public class GetCommunityObject
    {
        /// <summary>
        /// Every list below is null, not empty, when its key is missing or null, so each needs its
        /// own check.
        /// </summary>
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("pages", NullValueHandling = NullValueHandling.Ignore)]
        public List<PageDataObject> Pages { get; set; }

        [JsonProperty("groups", NullValueHandling = NullValueHandling.Ignore)]
        public List<GroupDataObject> Groups { get; set; }

        /// <summary>
        /// Same item type as Pages, so one page handler can read both lists.
        /// </summary>
        [JsonProperty("liked_pages", NullValueHandling = NullValueHandling.Ignore)]
        public List<PageDataObject> LikedPages { get; set; }
    }
}
