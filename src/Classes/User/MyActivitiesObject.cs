/*
 * Maps a JSON reply whose activity list sits under the key data, not activities, and fills
 * Activities with ActivityDataObject entries from it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace GaldaLia.Classes.User
{
    public class MyActivitiesObject
    {
        /// <summary>
        /// Status Code
        /// 200 = 
        /// </summary>
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<ActivityDataObject> Activities { get; set; }
    }
}
