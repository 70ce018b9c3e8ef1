using System.Collections.Generic;
using GaldaLia.Classes.Global;
using Newtonsoft.Json;

namespace GaldaLia.Classes.User
{
    /// <summary>
    /// A user's friends: whom the user follows and who follows the user.
    /// </summary>
    public class GetFriendsObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("following", NullValueHandling = NullValueHandling.Ignore)]
        public List<UserDataObject> Following { get; set; }

        [JsonProperty("followers", NullValueHandling = NullValueHandling.Ignore)]
        public List<UserDataObject> Followers { get; set; }
    }
}
