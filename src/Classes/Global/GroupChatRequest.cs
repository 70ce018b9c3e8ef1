/*
 * Carries one user's membership in a group chat, mapped by Newtonsoft.Json from snake_case keys.
 * The flat fields stay raw strings, and the "group_tab" object is handed to ChatObject's own
 * mapping. Null JSON values are ignored, so absent keys leave null.
 */
using Newtonsoft.Json;
using System.Text.Json.Serialization;
using GaldaLia.Classes.Message;

namespace GaldaLia.Classes.Global
{
    public class GroupChatRequest
    {
        private string userId;
        private string groupId;
        /// <summary>
        /// Activity flag and last-seen value are kept as strings exactly as received; no conversion
        /// to bool or time happens here.
        /// </summary>
        private string active;
        private string lastSeen;
        private ChatObject groupTab;

        [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
        public string UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        [JsonProperty("group_id", NullValueHandling = NullValueHandling.Ignore)]
        public string GroupId
        {
            get { return groupId; }
            set { groupId = value; }
        }

        [JsonProperty("active", NullValueHandling = NullValueHandling.Ignore)]
        public string Active
        {
            get { return active; }
            set { active = value; }
        }

        [JsonProperty("last_seen", NullValueHandling = NullValueHandling.Ignore)]
        public string LastSeen
        {
            get { return lastSeen; }
            set { lastSeen = value; }
        }

        /// <summary>
        /// Nested chat object; null when "group_tab" is missing.
        /// </summary>
        [JsonProperty("group_tab", NullValueHandling = NullValueHandling.Ignore)]
        public ChatObject GroupTab
        {
            get { return groupTab; }
            set { groupTab = value; }
        }
    }
}
