/*
 * Models the JSON reply of an invitation-link query: InvitationObject holds link counts plus a
 * data list of InvitationDataObject entries. Each entry carries ids, a code, a time, the user's
 * name and url, and a link. Its user_data value is turned into a nullable UserDataUnion by
 * UserDataUnionConverter. Attributes name Newtonsoft types by full namespace instead of through a
 * using directive.
 */
using System.Collections.Generic;
using GaldaLia.Classes.Pocks;

namespace GaldaLia.Classes.User
{
    public class InvitationDataObject
    {
        [Newtonsoft.Json.JsonProperty("id", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("user_id", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UserId { get; set; }

        [Newtonsoft.Json.JsonProperty("invited_id", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string InvitedId { get; set; }

        [Newtonsoft.Json.JsonProperty("code", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Code { get; set; }

        [Newtonsoft.Json.JsonProperty("time", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Time { get; set; }

        [Newtonsoft.Json.JsonProperty("user_name", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UserName { get; set; }

        [Newtonsoft.Json.JsonProperty("user_url", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UserUrl { get; set; }

        [Newtonsoft.Json.JsonProperty("link", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Link { get; set; }

        /// <summary>
        /// The converter decides how the user_data token becomes a UserDataUnion; with
        /// NullValueHandling.Ignore, a JSON null or missing key leaves the property null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("user_data", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(UserDataUnionConverter))]
        public UserDataUnion? UserData { get; set; }
    }

    /// <summary>
    /// Status, GeneratedLinks and UsedLinks are nullable, so an absent key leaves them null rather
    /// than 0; check HasValue before using them.
    /// </summary>
    public class InvitationObject
    {
        /// <summary>
        /// Status Code
        /// 200 = This Family Member not exists
        /// 300 = Please check your details
        /// 304 = Hash not found
        /// 400 = Bad Request, Invalid or missing parameter
        /// 403 = Session is wrong
        /// 404 = Not found or file is deleted
        /// 405 = Access token is invalid
        /// 406 = Access token not found
        /// 500 = Internal Server Error
        /// </summary>
        [Newtonsoft.Json.JsonProperty("api_status", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Status { get; set; }

        /// <summary>
        /// available_links is read as a string while generated_links and used_links are nullable
        /// longs, so parse it before doing arithmetic with the other two.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("available_links", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AvailableLinks { get; set; }

        [Newtonsoft.Json.JsonProperty("generated_links", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? GeneratedLinks { get; set; }

        [Newtonsoft.Json.JsonProperty("used_links", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? UsedLinks { get; set; }

        [Newtonsoft.Json.JsonProperty("data", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<InvitationDataObject> Data { get; set; }
    }
}
