using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Global
{
    /// <summary>
    /// The site's settings, by name.
    /// </summary>
    public class GetSiteSettingsObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("config", NullValueHandling = NullValueHandling.Ignore)]
        public Dictionary<string, string> Config { get; set; }

        [JsonIgnore]
        public string Language => Config?.GetValueOrDefault("language");
    }
}
