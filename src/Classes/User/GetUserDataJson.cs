/*
 * Two reply shapes for user endpoints, both read with Newtonsoft.Json: one bundles a user's own
 * data with lists of followers, followed users, liked pages, joined groups and family, the other
 * carries two lists of suggested users. Every property uses NullValueHandling.Ignore, so a JSON
 * null or missing key leaves the default: 0 for Status and null for each list, which callers must
 * check before iterating.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using GaldaLia.Classes.Global;

namespace GaldaLia.Classes.User
{
    public class GetUserDataObject
    {
        /// <summary>
        /// Status Code
        /// 200
        /// </summary>
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("user_data", NullValueHandling = NullValueHandling.Ignore)]
        public UserDataObject UserData { get; set; }

        [JsonProperty("followers", NullValueHandling = NullValueHandling.Ignore)]
        public List<UserDataObject> Followers { get; set; }

        [JsonProperty("following", NullValueHandling = NullValueHandling.Ignore)]
        public List<UserDataObject> Following { get; set; }

        [JsonProperty("liked_pages", NullValueHandling = NullValueHandling.Ignore)]
        public List<PageDataObject> LikedPages { get; set; }

        [JsonProperty("joined_groups", NullValueHandling = NullValueHandling.Ignore)]
        public List<GroupDataObject> JoinedGroups { get; set; }

        [JsonProperty("family", NullValueHandling = NullValueHandling.Ignore)]
        public List<FamilyObject> Family { get; set; }
    }


    public class GetUserSuggestionsObject
    {
        /// <summary>
        /// Status Code
        /// 200
        /// </summary>
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("suggestions", NullValueHandling = NullValueHandling.Ignore)]
        public List<UserDataObject> Suggestions { get; set; }

        /// <summary>
        /// Read from contacts_suggestions as its own list, kept apart from suggestions.
        /// </summary>
        [JsonProperty("contacts_suggestions", NullValueHandling = NullValueHandling.Ignore)]
        public List<UserDataObject> ContactsSuggestions { get; set; }
    }
}
