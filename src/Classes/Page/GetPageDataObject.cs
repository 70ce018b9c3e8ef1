using Newtonsoft.Json;
using GaldaLia.Classes.Global;

namespace GaldaLia.Classes.Page
{
    public class GetPageDataObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("page_data", NullValueHandling = NullValueHandling.Ignore)]
        public PageDataObject PageData { get; set; }
    }
}
