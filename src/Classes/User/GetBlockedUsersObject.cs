using System.Collections.Generic;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;

namespace GaldaLia.Classes.User
{
    public class GetBlockedUsersObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        /// <summary>
        /// Null, not empty, when the answer has no blocked_users; check it before iterating.
        /// </summary>
        [JsonProperty("blocked_users", NullValueHandling = NullValueHandling.Ignore)]
        public List<UserDataObject> BlockedUsers { get; set; }
    }
}
