using Newtonsoft.Json;

namespace GaldaLia.Classes.User
{
    public class BlockUserObject
    {
        /// <summary>
        /// Ignore skips a null api_status, so Status stays 0 instead of failing to convert.
        /// </summary>
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("block_status", NullValueHandling = NullValueHandling.Ignore)]
        public string BlockStatus { get; set; }
    }
}
