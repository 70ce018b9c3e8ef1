using System.Collections.Generic;
using GaldaLia.Classes.Global;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Group
{
    /// <summary>
    /// A list of groups.
    /// </summary>
    public class ListGroupsObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<GroupDataObject> Data { get; set; }
    }
}
