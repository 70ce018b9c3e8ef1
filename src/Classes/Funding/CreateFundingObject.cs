using Newtonsoft.Json;

namespace GaldaLia.Classes.Funding
{
    public class CreateFundingObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public FundingDataObject Data { get; set; }
    }
}
