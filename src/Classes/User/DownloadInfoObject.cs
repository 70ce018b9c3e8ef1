using Newtonsoft.Json;

namespace GaldaLia.Classes.User
{
    public class DownloadInfoObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public long? Status { get; set; }

        /// <summary>
        /// Null when the answer leaves link out or sends null; read Status first.
        /// </summary>
        [JsonProperty("link", NullValueHandling = NullValueHandling.Ignore)]
        public string Link { get; set; }
    }
}
