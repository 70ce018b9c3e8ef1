/*
 * Maps a JSON reply with an api_status code and an activities array of ActivityDataObject; a null
 * or absent api_status leaves Status at 0.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace GaldaLia.Classes.User
{
    public class LastActivitiesObject
    {
        /// <summary>
        /// Status Code
        /// 200 = 
        /// </summary>
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("activities", NullValueHandling = NullValueHandling.Ignore)]
        public List<ActivityDataObject> Activities { get; set; }
    }
}
