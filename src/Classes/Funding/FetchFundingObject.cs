using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Funding
{
    /// <summary>
    /// A list of fundraisers.
    /// </summary>
    public class FetchFundingObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<FundingDataObject> Data { get; set; }
    }
}
