using System.Collections.Generic;
using GaldaLia.Classes.Global;
using Newtonsoft.Json;

namespace GaldaLia.Classes.User
{
    public class GetNearbyUsersObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        /// <summary>
        /// Null, not empty, when nearby_users is missing or null; check it before iterating.
        /// </summary>
        [JsonProperty("nearby_users", NullValueHandling = NullValueHandling.Ignore)]
        public List<UserDataObject> NearbyUsers { get; set; }
    }
}
