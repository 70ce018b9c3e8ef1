/*
 * Describes one group as sent by the API, mapped with Newtonsoft.Json. Most values stay raw
 * strings. Two keys that can hold more than one JSON type are handled by per-property converters:
 * "fields" through FieldsConverter and "is_joined" through the nested IsJoinedConverter, which
 * fills the IsJoined struct from either a boolean or a string. The nested Converter class offers
 * shared serializer settings that register IsJoinedConverter for every IsJoined value and stop
 * automatic date parsing. Null values are ignored both ways, so absent keys keep defaults and null
 * properties are left out on write.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace GaldaLia.Classes.Global
{
    public class GroupDataObject
    {
        private string userId;
        private string groupName;
        private string groupTitle;
        private string avatar;
        private string cover;
        private string about;
        private string category;
        private string subCategory;
        private string privacy;
        private string joinPrivacy;
        private string active;
        private string registered;
        private string groupId;
        private string url;
        private string name;
        private string categoryId;
        private string username;
        private string groupSubCategory;
        /// <summary>
        /// Value is produced by FieldsConverter, named on the property below, not by default
        /// mapping.
        /// </summary>
        private FieldsUnion fields;
        private string postCount;
        /// <summary>
        /// A struct, so it is never null; when "is_joined" is absent both its inner fields stay
        /// null.
        /// </summary>
        private IsJoined isJoined;
        private bool? isOwner;
        /// <summary>
        /// Not nullable, unlike the counters below: a missing "members" leaves 0, and because a
        /// long is never null it is always written on serialization.
        /// </summary>
        private long members;
        /// <summary>
        /// Nullable, so an absent key stays null and the property is omitted on write.
        /// </summary>
        private long? isGroupJoined;
        private long? membersCount;
        private bool? isReported;

        [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
        public string UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        [JsonProperty("group_name", NullValueHandling = NullValueHandling.Ignore)]
        public string GroupName
        {
            get { return groupName; }
            set { groupName = value; }
        }

        [JsonProperty("group_title", NullValueHandling = NullValueHandling.Ignore)]
        public string GroupTitle
        {
            get { return groupTitle; }
            set { groupTitle = value; }
        }

        [JsonProperty("avatar", NullValueHandling = NullValueHandling.Ignore)]
        public string Avatar
        {
            get { return avatar; }
            set { avatar = value; }
        }

        [JsonProperty("cover", NullValueHandling = NullValueHandling.Ignore)]
        public string Cover
        {
            get { return cover; }
            set { cover = value; }
        }

        [JsonProperty("about", NullValueHandling = NullValueHandling.Ignore)]
        public string About
        {
            get { return about; }
            set { about = value; }
        }

        [JsonProperty("category", NullValueHandling = NullValueHandling.Ignore)]
        public string Category
        {
            get { return category; }
            set { category = value; }
        }

        [JsonProperty("sub_category", NullValueHandling = NullValueHandling.Ignore)]
        public string SubCategory
        {
            get { return subCategory; }
            set { subCategory = value; }
        }

        [JsonProperty("privacy", NullValueHandling = NullValueHandling.Ignore)]
        public string Privacy
        {
            get { return privacy; }
            set { privacy = value; }
        }

        [JsonProperty("join_privacy", NullValueHandling = NullValueHandling.Ignore)]
        public string JoinPrivacy
        {
            get { return joinPrivacy; }
            set { joinPrivacy = value; }
        }

        [JsonProperty("active", NullValueHandling = NullValueHandling.Ignore)]
        public string Active
        {
            get { return active; }
            set { active = value; }
        }

        [JsonProperty("registered", NullValueHandling = NullValueHandling.Ignore)]
        public string Registered
        {
            get { return registered; }
            set { registered = value; }
        }

        [JsonProperty("group_id", NullValueHandling = NullValueHandling.Ignore)]
        public string GroupId
        {
            get { return groupId; }
            set { groupId = value; }
        }

        [JsonProperty("url", NullValueHandling = NullValueHandling.Ignore)]
        public string Url
        {
            get { return url; }
            set { url = value; }
        }

        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [JsonProperty("category_id", NullValueHandling = NullValueHandling.Ignore)]
        public string CategoryId
        {
            get { return categoryId; }
            set { categoryId = value; }
        }

        [JsonProperty("username", NullValueHandling = NullValueHandling.Ignore)]
        public string Username
        {
            get { return username; }
            set { username = value; }
        }

        [JsonProperty("group_sub_category", NullValueHandling = NullValueHandling.Ignore)]
        public string GroupSubCategory
        {
            get { return groupSubCategory; }
            set { groupSubCategory = value; }
        }

        /// <summary>
        /// The attribute routes this key through FieldsConverter in place of default object
        /// mapping.
        /// </summary>
        [JsonProperty("fields", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(FieldsConverter))]
        public FieldsUnion Fields
        {
            get { return fields; }
            set { fields = value; }
        }

        [JsonProperty("post_count", NullValueHandling = NullValueHandling.Ignore)]
        public string PostCount
        {
            get { return postCount; }
            set { postCount = value; }
        }

        /// <summary>
        /// The attribute applies IsJoinedConverter to this property even when the shared Converter
        /// settings are not used.
        /// </summary>
        [JsonProperty("is_joined", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(IsJoinedConverter))]
        public IsJoined IsJoined
        {
            get { return isJoined; }
            set { isJoined = value; }
        }

        [JsonProperty("is_owner", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsOwner
        {
            get { return isOwner; }
            set { isOwner = value; }
        }

        [JsonProperty("members", NullValueHandling = NullValueHandling.Ignore)]
        public long Members
        {
            get { return members; }
            set { members = value; }
        }

        [JsonProperty("is_group_joined", NullValueHandling = NullValueHandling.Ignore)]
        public long? IsGroupJoined
        {
            get { return isGroupJoined; }
            set { isGroupJoined = value; }
        }

        [JsonProperty("members_count", NullValueHandling = NullValueHandling.Ignore)]
        public long? MembersCount
        {
            get { return membersCount; }
            set { membersCount = value; }
        }

        [JsonProperty("is_reported", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsReported
        {
            get { return isReported; }
            set { isReported = value; }
        }

        internal static class Converter
        {
            /// <summary>
            /// MetadataPropertyHandling.Ignore treats keys such as "$id" or "$type" as ordinary
            /// data. DateParseHandling.None keeps date-like text as a String token. This lets
            /// IsJoinedConverter receive it as a plain string. The ISO converter assumes UTC for
            /// values without an offset.
            /// </summary>
            public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
            {
                MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
                DateParseHandling = DateParseHandling.None,
                Converters =
                {
                    IsJoinedConverter.Singleton,
                    new IsoDateTimeConverter { DateTimeStyles = DateTimeStyles.AssumeUniversal }
                }
            };
        }

        /// <summary>
        /// Bridges the boolean-or-string "is_joined" value to the IsJoined struct, filling exactly
        /// one of its two fields on read.
        /// </summary>
        internal class IsJoinedConverter : JsonConverter
        {
            /// <summary>
            /// Also accepts IsJoined? so nullable properties of this type can use the same
            /// converter.
            /// </summary>
            public override bool CanConvert(System.Type t) => t == typeof(IsJoined) || t == typeof(IsJoined?);

            public override object ReadJson(JsonReader reader, System.Type t, object existingValue, JsonSerializer serializer)
            {
                // Example: true yields Boolean = true with String null. "yes" yields String =
                // "yes" with Boolean null.
                switch (reader.TokenType)
                {
                    case JsonToken.Boolean:
                        var boolValue = serializer.Deserialize<bool>(reader);
                        return new IsJoined { Boolean = boolValue };
                    case JsonToken.String:
                    // A Date token appears only when the reader parses dates; it is read back as a
                    // string so the value is still stored in String.
                    case JsonToken.Date:
                        var stringValue = serializer.Deserialize<string>(reader);
                        return new IsJoined { String = stringValue };
                }
                // Any other token, such as a number, an object or an array, stops deserialization
                // with this exception.
                throw new Exception("Cannot unmarshal type IsJoined");
            }

            public override void WriteJson(JsonWriter writer, object untypedValue, JsonSerializer serializer)
            {
                var value = (IsJoined)untypedValue;
                // Boolean wins when both fields are set, so a value holding true and "x" is
                // written as true.
                if (value.Boolean != null)
                {
                    serializer.Serialize(writer, value.Boolean.Value);
                    return;
                }
                if (value.String != null)
                {
                    serializer.Serialize(writer, value.String);
                    return;
                }
                // Reached only when both fields are null, as in default(IsJoined). The replacement
                // has Boolean false, so the expression below writes false instead of null.
                value = new IsJoined { Boolean = false, String = "" };
                serializer.Serialize(writer, value.Boolean != null && value.Boolean.Value);
            }

            /// <summary>
            /// The converter keeps no state, so one shared instance serves the settings above.
            /// </summary>
            public static readonly IsJoinedConverter Singleton = new IsJoinedConverter();
        }
    }
}
