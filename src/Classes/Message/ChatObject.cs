/*
 * Holds one chat list entry as read from and written to JSON with Newtonsoft.Json, adding group,
 * page, message and chat fields on top of UserDataObject. Every attributed property uses
 * NullValueHandling.Ignore, so a null value is left out when serializing, and a JSON null leaves
 * the property as it was when reading. The last message goes through LastMessageConverter into a
 * nullable LastMessageUnion. The trailing string properties and MenuChatItems have no JsonProperty
 * attribute, so no JSON key name is fixed for them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;

namespace GaldaLia.Classes.Message
{
    /// <summary>
    /// Derives from UserDataObject, so a chat entry can also be placed anywhere a UserDataObject is
    /// expected, such as in Parts or UserData.
    /// </summary>
    public class ChatObject : UserDataObject
    {
        /// <summary>
        /// Group fields are plain strings; nothing here requires GroupId and GroupName to be set
        /// together.
        /// </summary>
        [JsonProperty("group_id", NullValueHandling = NullValueHandling.Ignore)]
        public string GroupId { get; set; }

        [JsonProperty("group_name", NullValueHandling = NullValueHandling.Ignore)]
        public string GroupName { get; set; }

        /// <summary>
        /// Nested user record with its own fields; it stays null when the payload has no user_data
        /// key.
        /// </summary>
        [JsonProperty("user_data", NullValueHandling = NullValueHandling.Ignore)]
        public UserDataObject UserData { get; set; }

        /// <summary>
        /// Nullable, so a missing owner key stays null, which a caller can tell apart from an
        /// explicit false.
        /// </summary>
        [JsonProperty("owner", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Owner { get; set; }

        /// <summary>
        /// LastMessageConverter, not the default reader, decides how the last_message token becomes
        /// a LastMessageUnion; an absent key leaves the value null, and a null value is not written
        /// back out.
        /// </summary>
        [JsonConverter(typeof(LastMessageConverter))]
        [JsonProperty("last_message", NullValueHandling = NullValueHandling.Ignore)]
        public LastMessageUnion? LastMessage { get; set; }

        /// <summary>
        /// Kept as a string, so a caller must parse it before comparing or adding counts.
        /// </summary>
        [JsonProperty("message_count", NullValueHandling = NullValueHandling.Ignore)]
        public string MessageCount { get; set; }

        /// <summary>
        /// Null when the key is absent, so code that walks the participants must check for null
        /// before iterating.
        /// </summary>
        [JsonProperty("parts", NullValueHandling = NullValueHandling.Ignore)]
        public List<UserDataObject> Parts { get; set; }

        [JsonProperty("chat_time", NullValueHandling = NullValueHandling.Ignore)]
        public string ChatTime { get; set; }
        
        [JsonProperty("chat_type", NullValueHandling = NullValueHandling.Ignore)]
        public string ChatType { get; set; }
        
        [JsonProperty("page_id", NullValueHandling = NullValueHandling.Ignore)]
        public string PageId { get; set; }
        
        [JsonProperty("page_name", NullValueHandling = NullValueHandling.Ignore)]
        public string PageName { get; set; }
        
        [JsonProperty("page_title", NullValueHandling = NullValueHandling.Ignore)]
        public string PageTitle { get; set; }
        
        [JsonProperty("page_description", NullValueHandling = NullValueHandling.Ignore)]
        public string PageDescription { get; set; }
        
        [JsonProperty("page_category", NullValueHandling = NullValueHandling.Ignore)]
        public string PageCategory { get; set; }
        
        [JsonProperty("company", NullValueHandling = NullValueHandling.Ignore)]
        public string Company { get; set; }
        
        [JsonProperty("phone", NullValueHandling = NullValueHandling.Ignore)]
        public string Phone { get; set; }
        
        [JsonProperty("call_action_type", NullValueHandling = NullValueHandling.Ignore)]
        public string CallActionType { get; set; }
        
        [JsonProperty("call_action_type_url", NullValueHandling = NullValueHandling.Ignore)]
        public string CallActionTypeUrl { get; set; }
        
        [JsonProperty("background_image_status", NullValueHandling = NullValueHandling.Ignore)]
        public string BackgroundImageStatus { get; set; }
        
        /// <summary>
        /// The key is matched exactly as written, so editing the string breaks binding to payloads
        /// that send this spelling.
        /// </summary>
        [JsonProperty("instgram", NullValueHandling = NullValueHandling.Ignore)]
        public string Instgram { get; set; }
        
        [JsonProperty("boosted", NullValueHandling = NullValueHandling.Ignore)]
        public string Boosted { get; set; }
        
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }
        
        [JsonProperty("rating", NullValueHandling = NullValueHandling.Ignore)]
        public string Rating { get; set; }
        
        [JsonProperty("category", NullValueHandling = NullValueHandling.Ignore)]
        public string Category { get; set; }
        
        /// <summary>
        /// Nullable like Owner, and its key is likewise matched exactly as written.
        /// </summary>
        [JsonProperty("is_page_onwer", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsPageOnwer { get; set; }
        
        [JsonProperty("email_code", NullValueHandling = NullValueHandling.Ignore)]
        public string EmailCode { get; set; }
        
        [JsonProperty("src", NullValueHandling = NullValueHandling.Ignore)]
        public string Src { get; set; }
        
        [JsonProperty("showlastseen", NullValueHandling = NullValueHandling.Ignore)]
        public string Showlastseen { get; set; }
        
        [JsonProperty("start_up", NullValueHandling = NullValueHandling.Ignore)]
        public string StartUp { get; set; }
        
        [JsonProperty("start_up_info", NullValueHandling = NullValueHandling.Ignore)]
        public string StartUpInfo { get; set; }
        
        [JsonProperty("startup_follow", NullValueHandling = NullValueHandling.Ignore)]
        public string StartupFollow { get; set; }
        
        [JsonProperty("startup_image", NullValueHandling = NullValueHandling.Ignore)]
        public string StartupImage { get; set; }
        
        [JsonProperty("last_email_sent", NullValueHandling = NullValueHandling.Ignore)]
        public string LastEmailSent { get; set; }
        
        [JsonProperty("sms_code", NullValueHandling = NullValueHandling.Ignore)]
        public string SmsCode { get; set; }
        
        [JsonProperty("pro_time", NullValueHandling = NullValueHandling.Ignore)]
        public string ProTime { get; set; }
        
        [JsonProperty("joined", NullValueHandling = NullValueHandling.Ignore)]
        public string Joined { get; set; }
        
        [JsonProperty("css_file", NullValueHandling = NullValueHandling.Ignore)]
        public string CssFile { get; set; }
        
        [JsonProperty("social_login", NullValueHandling = NullValueHandling.Ignore)]
        public string SocialLogin { get; set; }
        
        [JsonProperty("sidebar_data", NullValueHandling = NullValueHandling.Ignore)]
        public string SidebarData { get; set; }
        
        [JsonProperty("avatar_org", NullValueHandling = NullValueHandling.Ignore)]
        public string AvatarOrg { get; set; }
        
        [JsonProperty("cover_org", NullValueHandling = NullValueHandling.Ignore)]
        public string CoverOrg { get; set; }
        
        [JsonProperty("cover_full", NullValueHandling = NullValueHandling.Ignore)]
        public string CoverFull { get; set; }
        
        [JsonProperty("album_data", NullValueHandling = NullValueHandling.Ignore)]
        public string AlbumData { get; set; }

        [JsonProperty("chat_id", NullValueHandling = NullValueHandling.Ignore)]
        public string ChatId { get; set; }

        /// <summary>
        /// Deserialized into the Mute type, so its shape comes from that class, not from a string.
        /// </summary>
        [JsonProperty("mute", NullValueHandling = NullValueHandling.Ignore)]
        public Mute Mute { get; set; }

        /// <summary>
        /// Read as a nullable long, unlike most counters here, which are strings; an absent key
        /// stays null.
        /// </summary>
        [JsonProperty("users_post", NullValueHandling = NullValueHandling.Ignore)]
        public long? UsersPost { get; set; }

       [JsonProperty("sub_category", NullValueHandling = NullValueHandling.Ignore)]
        public string SubCategory { get; set; }
        
        [JsonProperty("page_sub_category", NullValueHandling = NullValueHandling.Ignore)]
        public string PageSubCategory { get; set; }


        /// <summary>
        /// Has no JsonProperty attribute, so its JSON key, if it is written at all, is not fixed by
        /// this class.
        /// </summary>
        public string OrderId { get; set; }

        /// <summary>
        /// These strings carry no JSON key names of their own, so changing them does not affect the
        /// fixed API keys above.
        /// </summary>
        public string SColorOnof { get; set; }
        public string SImageProfile { get; set; }
        public string SNoProfileColor { get; set; }
        public string SMessageFontWeight { get; set; }
        public string IsSeenIconCheck { get; set; }
        public string IsPinIconVisibility { get; set; }
        public string IsMuteIconVisibility { get; set; }
        public string ChatColorCircleVisibility { get; set; }
        public string MediaIconVisibility { get; set; }
        public string MediaIconImage { get; set; }
        public string AppMainLater { get; set; }
        public string UsernameTwoLetters { get; set; }
        public string LastMessageColor { get; set; }
        public string LastMessageText { get; set; }
        public string MessageCountVisibility { get; set; }

        /// <summary>
        /// An ObservableCollection notifies listeners when items are added or removed; it stays
        /// null until something assigns it.
        /// </summary>
        public ObservableCollection<string> MenuChatItems { get; set; }
    }
}
