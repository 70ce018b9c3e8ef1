using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Global
{
    /// <summary>
    /// What a search found: users, pages and groups.
    /// </summary>
    public class GetSearchObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("users", NullValueHandling = NullValueHandling.Ignore)]
        public List<UserDataObject> Users { get; set; }

        [JsonProperty("pages", NullValueHandling = NullValueHandling.Ignore)]
        public List<PageDataObject> Pages { get; set; }

        [JsonProperty("groups", NullValueHandling = NullValueHandling.Ignore)]
        public List<GroupDataObject> Groups { get; set; }
    }
}
