/*
 * Maps a JSON reply with a nullable api_status and a data array of UserDataObject; Status stays
 * null, not 0, when the key is absent.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using GaldaLia.Classes.Global;

namespace GaldaLia.Classes.User
{
    public class ListUsersObject
    {
        /// <summary>
        /// Status Code
        /// 200 = 
        /// </summary>
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public long? Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<UserDataObject> Data { get; set; }
    }
}
