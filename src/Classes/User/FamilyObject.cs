using Newtonsoft.Json;

namespace GaldaLia.Classes.User
{
    /// <summary>
    /// A family member of a user and the relation.
    /// </summary>
    public class FamilyObject
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("member_id", NullValueHandling = NullValueHandling.Ignore)]
        public string MemberId { get; set; }

        [JsonProperty("member", NullValueHandling = NullValueHandling.Ignore)]
        public string Member { get; set; }
    }
}
