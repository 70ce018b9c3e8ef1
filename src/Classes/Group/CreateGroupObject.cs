using Newtonsoft.Json;
using GaldaLia.Classes.Global;

namespace GaldaLia.Classes.Group
{
    public class CreateGroupObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("group_data", NullValueHandling = NullValueHandling.Ignore)]
        public GroupDataObject GroupData { get; set; }
    }
}
