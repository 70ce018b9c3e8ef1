/*
 * Holds one user record as a flat, mutable bag of values that Newtonsoft.Json fills from and
 * writes back to JSON. Each attributed property binds to one JSON key, mostly snake_case, and
 * stores into its own private field with no conversion, validation or cross-field logic, so
 * related values stay independent of each other. Two properties route through custom converter
 * types instead of the default reader. A block at the end carries no JSON attribute and falls
 * under Newtonsoft's default naming by property name. Callers create the object through the
 * implicit parameterless constructor, after which the serializer, or any code, sets values in any
 * order.
 */
using System;
using Newtonsoft.Json;
using GaldaLia.Classes.Message;

namespace GaldaLia.Classes.Global
{
    /// <summary>
    /// No constructor is declared, so the compiler supplies a public parameterless one, which is
    /// what the serializer calls before it runs the setters for the keys it finds. No setter raises
    /// a change notification or takes a lock, so code that binds to or shares an instance sees only
    /// what it reads at that moment.
    /// </summary>
    public class UserDataObject
    {
	    /// <summary>
	    /// Backing fields have no initializers: every string and nullable field starts as null, and
	    /// the plain bool fields start as false. A key missing from the JSON therefore leaves the
	    /// matching field at that default.
	    /// </summary>
	    private string userId;
	    private string username;
	    private string email;
	    private string firstName;
	    private string lastName;
	    private string avatar;
	    private string cover;
	    private string backgroundImage;
	    private string relationshipId;
	    private string address;
	    private string working;
	    private string workingLink;
	    private string about;
	    private string school;
	    private string gender;
	    private string birthday;
	    private string countryId;
	    private string website;
	    private string facebook;
	    private string google;
	    private string twitter;
	    private string linkedin;
	    private string youtube;
	    private string vk;
	    private string instagram;
	    private string language;
	    private string ipAddress;
	    private string followPrivacy;
	    private string friendPrivacy;
	    private string postPrivacy;
	    private string messagePrivacy;
	    private string confirmFollowers;
	    private string showActivitiesPrivacy;
	    private string birthPrivacy;
	    private string visitPrivacy;
	    private string verified;
	    private string lastseen;
	    private string emailNotification;
	    private string eLiked;
	    private string eWondered;
	    private string eShared;
	    private string eFollowed;
	    private string eCommented;
	    private string eVisited;
	    private string eLikedPage;
	    private string eMentioned;
	    private string eJoinedGroup;
	    private string eAccepted;
	    private string eProfileWallPost;
	    private string eSentmeMsg;
	    private string eLastNotif;
	    private string notificationSettings;
	    private string status;
	    private string active;
	    private string admin;
	    private string registered;
	    private string phoneNumber;
	    private string isPro;
	    private string proType;
	    private string timezone;
	    private string referrer;
	    private string balance;
	    private string paypalEmail;
	    private string notificationsSound;
	    private string orderPostsBy;
	    private string androidMDeviceId;
	    private string iosMDeviceId;
	    private string androidNDeviceId;
	    private string iosNDeviceId;
	    private string webDeviceId;
	    private string wallet;
	    private string lat;
	    private string lng;
	    private string lastLocationUpdate;
	    private string shareMyLocation;
	    private string lastDataUpdate;
	    /// <summary>
	    /// Typed as DetailsUnion rather than string, and filled only through the converter named on
	    /// the Details property below.
	    /// </summary>
	    private DetailsUnion details;
	    private string lastAvatarMod;
	    private string lastCoverMod;
	    private string points;
	    private string dailyPoints;
	    private string pointDayExpire;
	    private string lastFollowId;
	    private string shareMyData;
	    private string lastLoginData;
	    private string twoFactor;
	    private string newEmail;
	    private string twoFactorVerified;
	    private string newPhone;
	    private string infoFile;
	    private string city;
	    private string state;
	    private string zip;
	    private string avatarFull;
	    private string url;
	    private string name;
	    private string lastseenUnixTime;
	    private string lastseenStatus;
	    private string isFollowing;
	    private string canFollow;
	    private string isFollowingMe;
	    private string genderText;
	    private string lastSeenTimeText;
	    /// <summary>
	    /// Nullable bools keep three states: true, false, and null for a key that was absent or
	    /// sent as JSON null.
	    /// </summary>
	    private bool? isBlocked;
	    private string refUserId;
	    private string schoolCompleted;
	    private string weatherUnit;
	    private string paystackRef;
	    private string cashfreeSignature;
	    /// <summary>
	    /// Whole-number fields are long? so that an absent key reads as null rather than as a real
	    /// zero.
	    /// </summary>
	    private long? codeSent;
	    private string avatarPostId;
	    private string coverPostId;
	    private string memberId;
	    private string isAdmin;
	    private string userPlatform;
	    private string time;
	    private string stripeSessionId;
	    private bool? isReported;
	    private bool? isStoryMuted;
	    private string qq;
	    private string wechat;
	    private string discord;
	    private string mailru;
	    private long? timeCodeSent;
	    /// <summary>
	    /// Kept apart from notificationSettings above; the two never read or write each other.
	    /// </summary>
	    private NotificationSettingsUnion apiNotificationSettings;
	    private long? isNotifyStopped;
	    private string permission;
	    private string skills;
	    private string languages;
	    private string currentlyWorking;
	    private long? banned;
	    private string bannedReason;
	    private string coinbaseHash;
	    private string coinbaseCode;
	    private long? isOpenToWork;
	    private long? isProvidingService;
	    private long? providingService;
	    private string openToWorkData;
	    private string okru;
	    private string yoomoneyHash;
	    private long? conversationId;
	    private string securionpayKey;
	    /// <summary>
	    /// From here down the fields have no JsonProperty attribute on their properties, so their
	    /// JSON names come from the property names themselves.
	    /// </summary>
	    private bool selected;
	    private string chatColor;
	    private string type;
	    private bool isMute;
	    private bool isPin;
	    private bool isArchive;
	    private bool isOnline;
	    private string sAppMainLater;
	    private string sColorOnOff;
	    private string sColorBackground;
	    private string sColorForeground;
	    private string textColorFollowing;
	    private string textFollowing;
	    private string colorFollow;
	    private string colorGender;
	    private string uVerified;

	    /// <summary>
	    /// NullValueHandling.Ignore works both ways. Reading {"user_id":null} skips the setter, so
	    /// UserId keeps its earlier value, which is null on a fresh object but survives when
	    /// JsonConvert.PopulateObject fills an existing instance. Writing with UserId null leaves
	    /// the key out.
	    /// </summary>
	    [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
	    public string UserId { 
		    get { 
			    return this.userId;
		    }
		    set { 
			    this.userId = value;
		    }
	    }

	    /// <summary>
	    /// Holds text as received, with no trimming or format check, so an empty string is stored
	    /// as an empty string, not as null.
	    /// </summary>
	    [JsonProperty("username", NullValueHandling = NullValueHandling.Ignore)]
	    public string Username { 
		    get { 
			    return this.username;
		    }
		    set { 
			    this.username = value;
		    }
	    }

	    [JsonProperty("email", NullValueHandling = NullValueHandling.Ignore)]
	    public string Email { 
		    get { 
			    return this.email;
		    }
		    set { 
			    this.email = value;
		    }
	    }

	    /// <summary>
	    /// FirstName, LastName and Name are separate fields. Setting FirstName to "A" and LastName
	    /// to "B" leaves Name unchanged, so any code that shows Name must set it itself.
	    /// </summary>
	    [JsonProperty("first_name", NullValueHandling = NullValueHandling.Ignore)]
	    public string FirstName { 
		    get { 
			    return this.firstName;
		    }
		    set { 
			    this.firstName = value;
		    }
	    }

	    [JsonProperty("last_name", NullValueHandling = NullValueHandling.Ignore)]
	    public string LastName { 
		    get { 
			    return this.lastName;
		    }
		    set { 
			    this.lastName = value;
		    }
	    }

	    /// <summary>
	    /// Avatar and AvatarFull are separate fields; changing one never changes the other.
	    /// </summary>
	    [JsonProperty("avatar", NullValueHandling = NullValueHandling.Ignore)]
	    public string Avatar { 
		    get { 
			    return this.avatar;
		    }
		    set { 
			    this.avatar = value;
		    }
	    }

	    [JsonProperty("cover", NullValueHandling = NullValueHandling.Ignore)]
	    public string Cover { 
		    get { 
			    return this.cover;
		    }
		    set { 
			    this.cover = value;
		    }
	    }

	    [JsonProperty("background_image", NullValueHandling = NullValueHandling.Ignore)]
	    public string BackgroundImage { 
		    get { 
			    return this.backgroundImage;
		    }
		    set { 
			    this.backgroundImage = value;
		    }
	    }

	    [JsonProperty("relationship_id", NullValueHandling = NullValueHandling.Ignore)]
	    public string RelationshipId { 
		    get { 
			    return this.relationshipId;
		    }
		    set { 
			    this.relationshipId = value;
		    }
	    }

	    [JsonProperty("address", NullValueHandling = NullValueHandling.Ignore)]
	    public string Address { 
		    get { 
			    return this.address;
		    }
		    set { 
			    this.address = value;
		    }
	    }

	    [JsonProperty("working", NullValueHandling = NullValueHandling.Ignore)]
	    public string Working { 
		    get { 
			    return this.working;
		    }
		    set { 
			    this.working = value;
		    }
	    }

	    [JsonProperty("working_link", NullValueHandling = NullValueHandling.Ignore)]
	    public string WorkingLink { 
		    get { 
			    return this.workingLink;
		    }
		    set { 
			    this.workingLink = value;
		    }
	    }

	    [JsonProperty("about", NullValueHandling = NullValueHandling.Ignore)]
	    public string About { 
		    get { 
			    return this.about;
		    }
		    set { 
			    this.about = value;
		    }
	    }

	    [JsonProperty("school", NullValueHandling = NullValueHandling.Ignore)]
	    public string School { 
		    get { 
			    return this.school;
		    }
		    set { 
			    this.school = value;
		    }
	    }

	    /// <summary>
	    /// Gender, GenderText and ColorGender are three independent values, and nothing derives one
	    /// from another.
	    /// </summary>
	    [JsonProperty("gender", NullValueHandling = NullValueHandling.Ignore)]
	    public string Gender { 
		    get { 
			    return this.gender;
		    }
		    set { 
			    this.gender = value;
		    }
	    }

	    /// <summary>
	    /// Stored as raw text, not DateTime, so no date parsing happens here and a bad date only
	    /// shows up in whatever code parses it later.
	    /// </summary>
	    [JsonProperty("birthday", NullValueHandling = NullValueHandling.Ignore)]
	    public string Birthday { 
		    get { 
			    return this.birthday;
		    }
		    set { 
			    this.birthday = value;
		    }
	    }

	    [JsonProperty("country_id", NullValueHandling = NullValueHandling.Ignore)]
	    public string CountryId { 
		    get { 
			    return this.countryId;
		    }
		    set { 
			    this.countryId = value;
		    }
	    }

	    [JsonProperty("website", NullValueHandling = NullValueHandling.Ignore)]
	    public string Website { 
		    get { 
			    return this.website;
		    }
		    set { 
			    this.website = value;
		    }
	    }

	    /// <summary>
	    /// This run of link and handle fields stores each value as received. The class neither
	    /// builds nor checks any URL from them.
	    /// </summary>
	    [JsonProperty("facebook", NullValueHandling = NullValueHandling.Ignore)]
	    public string Facebook { 
		    get { 
			    return this.facebook;
		    }
		    set { 
			    this.facebook = value;
		    }
	    }

	    [JsonProperty("google", NullValueHandling = NullValueHandling.Ignore)]
	    public string Google { 
		    get { 
			    return this.google;
		    }
		    set { 
			    this.google = value;
		    }
	    }

	    [JsonProperty("twitter", NullValueHandling = NullValueHandling.Ignore)]
	    public string Twitter { 
		    get { 
			    return this.twitter;
		    }
		    set { 
			    this.twitter = value;
		    }
	    }

	    [JsonProperty("linkedin", NullValueHandling = NullValueHandling.Ignore)]
	    public string Linkedin { 
		    get { 
			    return this.linkedin;
		    }
		    set { 
			    this.linkedin = value;
		    }
	    }

	    [JsonProperty("youtube", NullValueHandling = NullValueHandling.Ignore)]
	    public string Youtube { 
		    get { 
			    return this.youtube;
		    }
		    set { 
			    this.youtube = value;
		    }
	    }

	    [JsonProperty("vk", NullValueHandling = NullValueHandling.Ignore)]
	    public string Vk { 
		    get { 
			    return this.vk;
		    }
		    set { 
			    this.vk = value;
		    }
	    }

	    [JsonProperty("instagram", NullValueHandling = NullValueHandling.Ignore)]
	    public string Instagram { 
		    get { 
			    return this.instagram;
		    }
		    set { 
			    this.instagram = value;
		    }
	    }

	    [JsonProperty("language", NullValueHandling = NullValueHandling.Ignore)]
	    public string Language { 
		    get { 
			    return this.language;
		    }
		    set { 
			    this.language = value;
		    }
	    }

	    /// <summary>
	    /// Plain text with no address parsing, so the same JSON value can be an IPv4 or IPv6
	    /// string, or anything else.
	    /// </summary>
	    [JsonProperty("ip_address", NullValueHandling = NullValueHandling.Ignore)]
	    public string IpAddress { 
		    get { 
			    return this.ipAddress;
		    }
		    set { 
			    this.ipAddress = value;
		    }
	    }

	    /// <summary>
	    /// The privacy settings in this run are strings, not enums or numbers, so any test against
	    /// them is a text comparison and a value the caller does not expect passes through
	    /// untouched.
	    /// </summary>
	    [JsonProperty("follow_privacy", NullValueHandling = NullValueHandling.Ignore)]
	    public string FollowPrivacy { 
		    get { 
			    return this.followPrivacy;
		    }
		    set { 
			    this.followPrivacy = value;
		    }
	    }

	    [JsonProperty("friend_privacy", NullValueHandling = NullValueHandling.Ignore)]
	    public string FriendPrivacy { 
		    get { 
			    return this.friendPrivacy;
		    }
		    set { 
			    this.friendPrivacy = value;
		    }
	    }

	    [JsonProperty("post_privacy", NullValueHandling = NullValueHandling.Ignore)]
	    public string PostPrivacy { 
		    get { 
			    return this.postPrivacy;
		    }
		    set { 
			    this.postPrivacy = value;
		    }
	    }

	    [JsonProperty("message_privacy", NullValueHandling = NullValueHandling.Ignore)]
	    public string MessagePrivacy { 
		    get { 
			    return this.messagePrivacy;
		    }
		    set { 
			    this.messagePrivacy = value;
		    }
	    }

	    [JsonProperty("confirm_followers", NullValueHandling = NullValueHandling.Ignore)]
	    public string ConfirmFollowers { 
		    get { 
			    return this.confirmFollowers;
		    }
		    set { 
			    this.confirmFollowers = value;
		    }
	    }

	    [JsonProperty("show_activities_privacy", NullValueHandling = NullValueHandling.Ignore)]
	    public string ShowActivitiesPrivacy { 
		    get { 
			    return this.showActivitiesPrivacy;
		    }
		    set { 
			    this.showActivitiesPrivacy = value;
		    }
	    }

	    [JsonProperty("birth_privacy", NullValueHandling = NullValueHandling.Ignore)]
	    public string BirthPrivacy { 
		    get { 
			    return this.birthPrivacy;
		    }
		    set { 
			    this.birthPrivacy = value;
		    }
	    }

	    [JsonProperty("visit_privacy", NullValueHandling = NullValueHandling.Ignore)]
	    public string VisitPrivacy { 
		    get { 
			    return this.visitPrivacy;
		    }
		    set { 
			    this.visitPrivacy = value;
		    }
	    }

	    /// <summary>
	    /// Verified is filled from JSON, while UVerified near the end has no JSON name of its own.
	    /// Neither setter updates the other.
	    /// </summary>
	    [JsonProperty("verified", NullValueHandling = NullValueHandling.Ignore)]
	    public string Verified { 
		    get { 
			    return this.verified;
		    }
		    set { 
			    this.verified = value;
		    }
	    }

	    /// <summary>
	    /// Lastseen, LastseenUnixTime, LastseenStatus and LastSeenTimeText are four independent
	    /// strings, and none is computed from another.
	    /// </summary>
	    [JsonProperty("lastseen", NullValueHandling = NullValueHandling.Ignore)]
	    public string Lastseen { 
		    get { 
			    return this.lastseen;
		    }
		    set { 
			    this.lastseen = value;
		    }
	    }

	    /// <summary>
	    /// This key is camelCase, unlike most keys here. When reading, Newtonsoft tries an exact
	    /// name match first and then a case-insensitive one; when writing, it uses
	    /// "emailNotification" exactly.
	    /// </summary>
	    [JsonProperty("emailNotification", NullValueHandling = NullValueHandling.Ignore)]
	    public string EmailNotification { 
		    get { 
			    return this.emailNotification;
		    }
		    set { 
			    this.emailNotification = value;
		    }
	    }

	    /// <summary>
	    /// Each key in this run of e_ fields maps one-to-one onto its own string field, and all of
	    /// them use the same ignore-null rule.
	    /// </summary>
	    [JsonProperty("e_liked", NullValueHandling = NullValueHandling.Ignore)]
	    public string ELiked { 
		    get { 
			    return this.eLiked;
		    }
		    set { 
			    this.eLiked = value;
		    }
	    }

	    [JsonProperty("e_wondered", NullValueHandling = NullValueHandling.Ignore)]
	    public string EWondered { 
		    get { 
			    return this.eWondered;
		    }
		    set { 
			    this.eWondered = value;
		    }
	    }

	    [JsonProperty("e_shared", NullValueHandling = NullValueHandling.Ignore)]
	    public string EShared { 
		    get { 
			    return this.eShared;
		    }
		    set { 
			    this.eShared = value;
		    }
	    }

	    [JsonProperty("e_followed", NullValueHandling = NullValueHandling.Ignore)]
	    public string EFollowed { 
		    get { 
			    return this.eFollowed;
		    }
		    set { 
			    this.eFollowed = value;
		    }
	    }

	    [JsonProperty("e_commented", NullValueHandling = NullValueHandling.Ignore)]
	    public string ECommented { 
		    get { 
			    return this.eCommented;
		    }
		    set { 
			    this.eCommented = value;
		    }
	    }

	    [JsonProperty("e_visited", NullValueHandling = NullValueHandling.Ignore)]
	    public string EVisited { 
		    get { 
			    return this.eVisited;
		    }
		    set { 
			    this.eVisited = value;
		    }
	    }

	    [JsonProperty("e_liked_page", NullValueHandling = NullValueHandling.Ignore)]
	    public string ELikedPage { 
		    get { 
			    return this.eLikedPage;
		    }
		    set { 
			    this.eLikedPage = value;
		    }
	    }

	    [JsonProperty("e_mentioned", NullValueHandling = NullValueHandling.Ignore)]
	    public string EMentioned { 
		    get { 
			    return this.eMentioned;
		    }
		    set { 
			    this.eMentioned = value;
		    }
	    }

	    [JsonProperty("e_joined_group", NullValueHandling = NullValueHandling.Ignore)]
	    public string EJoinedGroup { 
		    get { 
			    return this.eJoinedGroup;
		    }
		    set { 
			    this.eJoinedGroup = value;
		    }
	    }

	    [JsonProperty("e_accepted", NullValueHandling = NullValueHandling.Ignore)]
	    public string EAccepted { 
		    get { 
			    return this.eAccepted;
		    }
		    set { 
			    this.eAccepted = value;
		    }
	    }

	    [JsonProperty("e_profile_wall_post", NullValueHandling = NullValueHandling.Ignore)]
	    public string EProfileWallPost { 
		    get { 
			    return this.eProfileWallPost;
		    }
		    set { 
			    this.eProfileWallPost = value;
		    }
	    }

	    [JsonProperty("e_sentme_msg", NullValueHandling = NullValueHandling.Ignore)]
	    public string ESentmeMsg { 
		    get { 
			    return this.eSentmeMsg;
		    }
		    set { 
			    this.eSentmeMsg = value;
		    }
	    }

	    [JsonProperty("e_last_notif", NullValueHandling = NullValueHandling.Ignore)]
	    public string ELastNotif { 
		    get { 
			    return this.eLastNotif;
		    }
		    set { 
			    this.eLastNotif = value;
		    }
	    }

	    /// <summary>
	    /// The string form of the settings. ApiNotificationSettings further down reads a different
	    /// key into a different type, so the two can hold unrelated values at the same time.
	    /// </summary>
	    [JsonProperty("notification_settings", NullValueHandling = NullValueHandling.Ignore)]
	    public string NotificationSettings { 
		    get { 
			    return this.notificationSettings;
		    }
		    set { 
			    this.notificationSettings = value;
		    }
	    }

	    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
	    public string Status { 
		    get { 
			    return this.status;
		    }
		    set { 
			    this.status = value;
		    }
	    }

	    /// <summary>
	    /// Status, Active and Admin are strings, so a check such as Active == "1" compares text,
	    /// and a null field never equals any string.
	    /// </summary>
	    [JsonProperty("active", NullValueHandling = NullValueHandling.Ignore)]
	    public string Active { 
		    get { 
			    return this.active;
		    }
		    set { 
			    this.active = value;
		    }
	    }

	    [JsonProperty("admin", NullValueHandling = NullValueHandling.Ignore)]
	    public string Admin { 
		    get { 
			    return this.admin;
		    }
		    set { 
			    this.admin = value;
		    }
	    }

	    [JsonProperty("registered", NullValueHandling = NullValueHandling.Ignore)]
	    public string Registered { 
		    get { 
			    return this.registered;
		    }
		    set { 
			    this.registered = value;
		    }
	    }

	    [JsonProperty("phone_number", NullValueHandling = NullValueHandling.Ignore)]
	    public string PhoneNumber { 
		    get { 
			    return this.phoneNumber;
		    }
		    set { 
			    this.phoneNumber = value;
		    }
	    }

	    /// <summary>
	    /// Stored as text like the other flags. Code that needs a bool must parse it and decide
	    /// what null or an unexpected value means.
	    /// </summary>
	    [JsonProperty("is_pro", NullValueHandling = NullValueHandling.Ignore)]
	    public string IsPro { 
		    get { 
			    return this.isPro;
		    }
		    set { 
			    this.isPro = value;
		    }
	    }

	    [JsonProperty("pro_type", NullValueHandling = NullValueHandling.Ignore)]
	    public string ProType { 
		    get { 
			    return this.proType;
		    }
		    set { 
			    this.proType = value;
		    }
	    }

	    [JsonProperty("timezone", NullValueHandling = NullValueHandling.Ignore)]
	    public string Timezone { 
		    get { 
			    return this.timezone;
		    }
		    set { 
			    this.timezone = value;
		    }
	    }

	    [JsonProperty("referrer", NullValueHandling = NullValueHandling.Ignore)]
	    public string Referrer { 
		    get { 
			    return this.referrer;
		    }
		    set { 
			    this.referrer = value;
		    }
	    }

	    /// <summary>
	    /// Held as text, so any sum or comparison needs parsing first, and nothing here checks the
	    /// format.
	    /// </summary>
	    [JsonProperty("balance", NullValueHandling = NullValueHandling.Ignore)]
	    public string Balance { 
		    get { 
			    return this.balance;
		    }
		    set { 
			    this.balance = value;
		    }
	    }

	    [JsonProperty("paypal_email", NullValueHandling = NullValueHandling.Ignore)]
	    public string PaypalEmail { 
		    get { 
			    return this.paypalEmail;
		    }
		    set { 
			    this.paypalEmail = value;
		    }
	    }

	    [JsonProperty("notifications_sound", NullValueHandling = NullValueHandling.Ignore)]
	    public string NotificationsSound { 
		    get { 
			    return this.notificationsSound;
		    }
		    set { 
			    this.notificationsSound = value;
		    }
	    }

	    [JsonProperty("order_posts_by", NullValueHandling = NullValueHandling.Ignore)]
	    public string OrderPostsBy { 
		    get { 
			    return this.orderPostsBy;
		    }
		    set { 
			    this.orderPostsBy = value;
		    }
	    }

	    /// <summary>
	    /// Each device id has its own key and field. Writing a null id leaves its key out of the
	    /// output, because of the ignore-null rule.
	    /// </summary>
	    [JsonProperty("android_m_device_id", NullValueHandling = NullValueHandling.Ignore)]
	    public string AndroidMDeviceId { 
		    get { 
			    return this.androidMDeviceId;
		    }
		    set { 
			    this.androidMDeviceId = value;
		    }
	    }

	    [JsonProperty("ios_m_device_id", NullValueHandling = NullValueHandling.Ignore)]
	    public string IosMDeviceId { 
		    get { 
			    return this.iosMDeviceId;
		    }
		    set { 
			    this.iosMDeviceId = value;
		    }
	    }

	    [JsonProperty("android_n_device_id", NullValueHandling = NullValueHandling.Ignore)]
	    public string AndroidNDeviceId { 
		    get { 
			    return this.androidNDeviceId;
		    }
		    set { 
			    this.androidNDeviceId = value;
		    }
	    }

	    [JsonProperty("ios_n_device_id", NullValueHandling = NullValueHandling.Ignore)]
	    public string IosNDeviceId { 
		    get { 
			    return this.iosNDeviceId;
		    }
		    set { 
			    this.iosNDeviceId = value;
		    }
	    }

	    [JsonProperty("web_device_id", NullValueHandling = NullValueHandling.Ignore)]
	    public string WebDeviceId { 
		    get { 
			    return this.webDeviceId;
		    }
		    set { 
			    this.webDeviceId = value;
		    }
	    }

	    [JsonProperty("wallet", NullValueHandling = NullValueHandling.Ignore)]
	    public string Wallet { 
		    get { 
			    return this.wallet;
		    }
		    set { 
			    this.wallet = value;
		    }
	    }

	    /// <summary>
	    /// Lat and Lng are strings, not numbers. A consumer must parse them, for example "12.5" to
	    /// 12.5, before any distance or map math, and nothing here checks that a value is in range.
	    /// </summary>
	    [JsonProperty("lat", NullValueHandling = NullValueHandling.Ignore)]
	    public string Lat { 
		    get { 
			    return this.lat;
		    }
		    set { 
			    this.lat = value;
		    }
	    }

	    [JsonProperty("lng", NullValueHandling = NullValueHandling.Ignore)]
	    public string Lng { 
		    get { 
			    return this.lng;
		    }
		    set { 
			    this.lng = value;
		    }
	    }

	    [JsonProperty("last_location_update", NullValueHandling = NullValueHandling.Ignore)]
	    public string LastLocationUpdate { 
		    get { 
			    return this.lastLocationUpdate;
		    }
		    set { 
			    this.lastLocationUpdate = value;
		    }
	    }

	    [JsonProperty("share_my_location", NullValueHandling = NullValueHandling.Ignore)]
	    public string ShareMyLocation { 
		    get { 
			    return this.shareMyLocation;
		    }
		    set { 
			    this.shareMyLocation = value;
		    }
	    }

	    [JsonProperty("last_data_update", NullValueHandling = NullValueHandling.Ignore)]
	    public string LastDataUpdate { 
		    get { 
			    return this.lastDataUpdate;
		    }
		    set { 
			    this.lastDataUpdate = value;
		    }
	    }

	    /// <summary>
	    /// The converter attribute sends both reading and writing of this key through
	    /// DetailsUnionConverter instead of the default handling, so the JSON shapes this key
	    /// accepts are set by that converter.
	    /// </summary>
	    [JsonProperty("details", NullValueHandling = NullValueHandling.Ignore)]
	    [JsonConverter(typeof(DetailsUnionConverter))]
	    public DetailsUnion Details { 
		    get { 
			    return this.details;
		    }
		    set { 
			    this.details = value;
		    }
	    }

	    [JsonProperty("last_avatar_mod", NullValueHandling = NullValueHandling.Ignore)]
	    public string LastAvatarMod { 
		    get { 
			    return this.lastAvatarMod;
		    }
		    set { 
			    this.lastAvatarMod = value;
		    }
	    }

	    [JsonProperty("last_cover_mod", NullValueHandling = NullValueHandling.Ignore)]
	    public string LastCoverMod { 
		    get { 
			    return this.lastCoverMod;
		    }
		    set { 
			    this.lastCoverMod = value;
		    }
	    }

	    /// <summary>
	    /// Points and DailyPoints are text. Adding them needs parsing, for example "10" plus "5"
	    /// gives 15 only after conversion; string + would give "105".
	    /// </summary>
	    [JsonProperty("points", NullValueHandling = NullValueHandling.Ignore)]
	    public string Points { 
		    get { 
			    return this.points;
		    }
		    set { 
			    this.points = value;
		    }
	    }

	    [JsonProperty("daily_points", NullValueHandling = NullValueHandling.Ignore)]
	    public string DailyPoints { 
		    get { 
			    return this.dailyPoints;
		    }
		    set { 
			    this.dailyPoints = value;
		    }
	    }

	    [JsonProperty("point_day_expire", NullValueHandling = NullValueHandling.Ignore)]
	    public string PointDayExpire { 
		    get { 
			    return this.pointDayExpire;
		    }
		    set { 
			    this.pointDayExpire = value;
		    }
	    }

	    [JsonProperty("last_follow_id", NullValueHandling = NullValueHandling.Ignore)]
	    public string LastFollowId { 
		    get { 
			    return this.lastFollowId;
		    }
		    set { 
			    this.lastFollowId = value;
		    }
	    }

	    [JsonProperty("share_my_data", NullValueHandling = NullValueHandling.Ignore)]
	    public string ShareMyData { 
		    get { 
			    return this.shareMyData;
		    }
		    set { 
			    this.shareMyData = value;
		    }
	    }

	    [JsonProperty("last_login_data", NullValueHandling = NullValueHandling.Ignore)]
	    public string LastLoginData { 
		    get { 
			    return this.lastLoginData;
		    }
		    set { 
			    this.lastLoginData = value;
		    }
	    }

	    /// <summary>
	    /// TwoFactor and TwoFactorVerified are separate strings, and setting one leaves the other
	    /// unchanged.
	    /// </summary>
	    [JsonProperty("two_factor", NullValueHandling = NullValueHandling.Ignore)]
	    public string TwoFactor { 
		    get { 
			    return this.twoFactor;
		    }
		    set { 
			    this.twoFactor = value;
		    }
	    }

	    [JsonProperty("new_email", NullValueHandling = NullValueHandling.Ignore)]
	    public string NewEmail { 
		    get { 
			    return this.newEmail;
		    }
		    set { 
			    this.newEmail = value;
		    }
	    }

	    [JsonProperty("two_factor_verified", NullValueHandling = NullValueHandling.Ignore)]
	    public string TwoFactorVerified { 
		    get { 
			    return this.twoFactorVerified;
		    }
		    set { 
			    this.twoFactorVerified = value;
		    }
	    }

	    [JsonProperty("new_phone", NullValueHandling = NullValueHandling.Ignore)]
	    public string NewPhone { 
		    get { 
			    return this.newPhone;
		    }
		    set { 
			    this.newPhone = value;
		    }
	    }

	    [JsonProperty("info_file", NullValueHandling = NullValueHandling.Ignore)]
	    public string InfoFile { 
		    get { 
			    return this.infoFile;
		    }
		    set { 
			    this.infoFile = value;
		    }
	    }

	    [JsonProperty("city", NullValueHandling = NullValueHandling.Ignore)]
	    public string City { 
		    get { 
			    return this.city;
		    }
		    set { 
			    this.city = value;
		    }
	    }

	    [JsonProperty("state", NullValueHandling = NullValueHandling.Ignore)]
	    public string State { 
		    get { 
			    return this.state;
		    }
		    set { 
			    this.state = value;
		    }
	    }

	    [JsonProperty("zip", NullValueHandling = NullValueHandling.Ignore)]
	    public string Zip { 
		    get { 
			    return this.zip;
		    }
		    set { 
			    this.zip = value;
		    }
	    }

	    /// <summary>
	    /// Not derived from Avatar; it is null unless the JSON sends "avatar_full" or code sets it.
	    /// </summary>
	    [JsonProperty("avatar_full", NullValueHandling = NullValueHandling.Ignore)]
	    public string AvatarFull { 
		    get { 
			    return this.avatarFull;
		    }
		    set { 
			    this.avatarFull = value;
		    }
	    }

	    [JsonProperty("url", NullValueHandling = NullValueHandling.Ignore)]
	    public string Url { 
		    get { 
			    return this.url;
		    }
		    set { 
			    this.url = value;
		    }
	    }

	    /// <summary>
	    /// Filled straight from the "name" key and never built from FirstName and LastName.
	    /// </summary>
	    [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
	    public string Name { 
		    get { 
			    return this.name;
		    }
		    set { 
			    this.name = value;
		    }
	    }

	    /// <summary>
	    /// The value is a string even though its key names a Unix time, so turning it into a time
	    /// needs a parse, for example long.Parse, and that parse fails on null.
	    /// </summary>
	    [JsonProperty("lastseen_unix_time", NullValueHandling = NullValueHandling.Ignore)]
	    public string LastseenUnixTime { 
		    get { 
			    return this.lastseenUnixTime;
		    }
		    set { 
			    this.lastseenUnixTime = value;
		    }
	    }

	    [JsonProperty("lastseen_status", NullValueHandling = NullValueHandling.Ignore)]
	    public string LastseenStatus { 
		    get { 
			    return this.lastseenStatus;
		    }
		    set { 
			    this.lastseenStatus = value;
		    }
	    }

	    /// <summary>
	    /// IsFollowing, CanFollow and IsFollowingMe are strings, unlike IsBlocked below, which is a
	    /// bool?. Tests on them must compare text.
	    /// </summary>
	    [JsonProperty("is_following", NullValueHandling = NullValueHandling.Ignore)]
	    public string IsFollowing { 
		    get { 
			    return this.isFollowing;
		    }
		    set { 
			    this.isFollowing = value;
		    }
	    }

	    [JsonProperty("can_follow", NullValueHandling = NullValueHandling.Ignore)]
	    public string CanFollow { 
		    get { 
			    return this.canFollow;
		    }
		    set { 
			    this.canFollow = value;
		    }
	    }

	    [JsonProperty("is_following_me", NullValueHandling = NullValueHandling.Ignore)]
	    public string IsFollowingMe { 
		    get { 
			    return this.isFollowingMe;
		    }
		    set { 
			    this.isFollowingMe = value;
		    }
	    }

	    [JsonProperty("gender_text", NullValueHandling = NullValueHandling.Ignore)]
	    public string GenderText { 
		    get { 
			    return this.genderText;
		    }
		    set { 
			    this.genderText = value;
		    }
	    }

	    [JsonProperty("lastseen_time_text", NullValueHandling = NullValueHandling.Ignore)]
	    public string LastSeenTimeText { 
		    get { 
			    return this.lastSeenTimeText;
		    }
		    set { 
			    this.lastSeenTimeText = value;
		    }
	    }

	    /// <summary>
	    /// A JSON true or false sets the value. An absent key or a JSON null leaves it null, so
	    /// code using IsBlocked == true treats null as not blocked.
	    /// </summary>
	    [JsonProperty("is_blocked", NullValueHandling = NullValueHandling.Ignore)]
	    public bool? IsBlocked { 
		    get { 
			    return this.isBlocked;
		    }
		    set { 
			    this.isBlocked = value;
		    }
	    }

	    [JsonProperty("ref_user_id", NullValueHandling = NullValueHandling.Ignore)]
	    public string RefUserId { 
		    get { 
			    return this.refUserId;
		    }
		    set { 
			    this.refUserId = value;
		    }
	    }

	    [JsonProperty("school_completed", NullValueHandling = NullValueHandling.Ignore)]
	    public string SchoolCompleted { 
		    get { 
			    return this.schoolCompleted;
		    }
		    set { 
			    this.schoolCompleted = value;
		    }
	    }

	    [JsonProperty("weather_unit", NullValueHandling = NullValueHandling.Ignore)]
	    public string WeatherUnit { 
		    get { 
			    return this.weatherUnit;
		    }
		    set { 
			    this.weatherUnit = value;
		    }
	    }

	    [JsonProperty("paystack_ref", NullValueHandling = NullValueHandling.Ignore)]
	    public string PaystackRef { 
		    get { 
			    return this.paystackRef;
		    }
		    set { 
			    this.paystackRef = value;
		    }
	    }

	    [JsonProperty("cashfree_signature", NullValueHandling = NullValueHandling.Ignore)]
	    public string CashfreeSignature { 
		    get { 
			    return this.cashfreeSignature;
		    }
		    set { 
			    this.cashfreeSignature = value;
		    }
	    }

	    /// <summary>
	    /// Whole-number key. Text that is not a number, or a number beyond long's range, makes
	    /// reading fail instead of leaving null.
	    /// </summary>
	    [JsonProperty("code_sent", NullValueHandling = NullValueHandling.Ignore)]
	    public long? CodeSent { 
		    get { 
			    return this.codeSent;
		    }
		    set { 
			    this.codeSent = value;
		    }
	    }

	    [JsonProperty("avatar_post_id", NullValueHandling = NullValueHandling.Ignore)]
	    public string AvatarPostId { 
		    get { 
			    return this.avatarPostId;
		    }
		    set { 
			    this.avatarPostId = value;
		    }
	    }

	    [JsonProperty("cover_post_id", NullValueHandling = NullValueHandling.Ignore)]
	    public string CoverPostId { 
		    get { 
			    return this.coverPostId;
		    }
		    set { 
			    this.coverPostId = value;
		    }
	    }

	    [JsonProperty("member_id", NullValueHandling = NullValueHandling.Ignore)]
	    public string MemberId { 
		    get { 
			    return this.memberId;
		    }
		    set { 
			    this.memberId = value;
		    }
	    }

	    /// <summary>
	    /// IsAdmin and Admin come from different keys and hold separate strings; neither one feeds
	    /// the other.
	    /// </summary>
	    [JsonProperty("is_admin", NullValueHandling = NullValueHandling.Ignore)]
	    public string IsAdmin { 
		    get { 
			    return this.isAdmin;
		    }
		    set { 
			    this.isAdmin = value;
		    }
	    }

	    [JsonProperty("user_platform", NullValueHandling = NullValueHandling.Ignore)]
	    public string UserPlatform { 
		    get { 
			    return this.userPlatform;
		    }
		    set { 
			    this.userPlatform = value;
		    }
	    }

	    [JsonProperty("time", NullValueHandling = NullValueHandling.Ignore)]
	    public string Time { 
		    get { 
			    return this.time;
		    }
		    set { 
			    this.time = value;
		    }
	    }

	    /// <summary>
	    /// The JSON key is PascalCase and matches the property name, unlike the snake_case keys
	    /// around it.
	    /// </summary>
	    [JsonProperty("StripeSessionId", NullValueHandling = NullValueHandling.Ignore)]
	    public string StripeSessionId { 
		    get { 
			    return this.stripeSessionId;
		    }
		    set { 
			    this.stripeSessionId = value;
		    }
	    }

	    /// <summary>
	    /// Same three states as IsBlocked: true, false, or null when the key is absent or sent as
	    /// JSON null.
	    /// </summary>
	    [JsonProperty("is_reported", NullValueHandling = NullValueHandling.Ignore)]
	    public bool? IsReported { 
		    get { 
			    return this.isReported;
		    }
		    set { 
			    this.isReported = value;
		    }
	    }

	    [JsonProperty("is_story_muted", NullValueHandling = NullValueHandling.Ignore)]
	    public bool? IsStoryMuted { 
		    get { 
			    return this.isStoryMuted;
		    }
		    set { 
			    this.isStoryMuted = value;
		    }
	    }

	    [JsonProperty("qq", NullValueHandling = NullValueHandling.Ignore)]
	    public string Qq { 
		    get { 
			    return this.qq;
		    }
		    set { 
			    this.qq = value;
		    }
	    }

	    [JsonProperty("wechat", NullValueHandling = NullValueHandling.Ignore)]
	    public string Wechat { 
		    get { 
			    return this.wechat;
		    }
		    set { 
			    this.wechat = value;
		    }
	    }

	    [JsonProperty("discord", NullValueHandling = NullValueHandling.Ignore)]
	    public string Discord { 
		    get { 
			    return this.discord;
		    }
		    set { 
			    this.discord = value;
		    }
	    }

	    [JsonProperty("mailru", NullValueHandling = NullValueHandling.Ignore)]
	    public string Mailru { 
		    get { 
			    return this.mailru;
		    }
		    set { 
			    this.mailru = value;
		    }
	    }

	    /// <summary>
	    /// A long? like CodeSent, read from its own key. Nothing links the two values or checks
	    /// their order.
	    /// </summary>
	    [JsonProperty("time_code_sent", NullValueHandling = NullValueHandling.Ignore)]
	    public long? TimeCodeSent { 
		    get { 
			    return this.timeCodeSent;
		    }
		    set { 
			    this.timeCodeSent = value;
		    }
	    }

	    /// <summary>
	    /// Reading and writing of "API_notification_settings" go through
	    /// NotificationSettingsUnionConverter. With the ignore-null rule, a null value is left out
	    /// when writing.
	    /// </summary>
	    [JsonProperty("API_notification_settings", NullValueHandling = NullValueHandling.Ignore)]
	    [JsonConverter(typeof(NotificationSettingsUnionConverter))]
	    public NotificationSettingsUnion ApiNotificationSettings { 
		    get { 
			    return this.apiNotificationSettings;
		    }
		    set { 
			    this.apiNotificationSettings = value;
		    }
	    }

	    /// <summary>
	    /// Held as a number, not a bool. Callers decide which values count as stopped, and null
	    /// means the key was not present.
	    /// </summary>
	    [JsonProperty("is_notify_stopped", NullValueHandling = NullValueHandling.Ignore)]
	    public long? IsNotifyStopped { 
		    get { 
			    return this.isNotifyStopped;
		    }
		    set { 
			    this.isNotifyStopped = value;
		    }
	    }

	    [JsonProperty("permission", NullValueHandling = NullValueHandling.Ignore)]
	    public string Permission { 
		    get { 
			    return this.permission;
		    }
		    set { 
			    this.permission = value;
		    }
	    }

	    [JsonProperty("skills", NullValueHandling = NullValueHandling.Ignore)]
	    public string Skills { 
		    get { 
			    return this.skills;
		    }
		    set { 
			    this.skills = value;
		    }
	    }

	    [JsonProperty("languages", NullValueHandling = NullValueHandling.Ignore)]
	    public string Languages { 
		    get { 
			    return this.languages;
		    }
		    set { 
			    this.languages = value;
		    }
	    }

	    [JsonProperty("currently_working", NullValueHandling = NullValueHandling.Ignore)]
	    public string CurrentlyWorking { 
		    get { 
			    return this.currentlyWorking;
		    }
		    set { 
			    this.currentlyWorking = value;
		    }
	    }

	    /// <summary>
	    /// BannedReason is a separate string, and nothing here ties it to whether Banned is set.
	    /// </summary>
	    [JsonProperty("banned", NullValueHandling = NullValueHandling.Ignore)]
	    public long? Banned { 
		    get { 
			    return this.banned;
		    }
		    set { 
			    this.banned = value;
		    }
	    }

	    [JsonProperty("banned_reason", NullValueHandling = NullValueHandling.Ignore)]
	    public string BannedReason { 
		    get { 
			    return this.bannedReason;
		    }
		    set { 
			    this.bannedReason = value;
		    }
	    }

	    [JsonProperty("coinbase_hash", NullValueHandling = NullValueHandling.Ignore)]
	    public string CoinbaseHash { 
		    get { 
			    return this.coinbaseHash;
		    }
		    set { 
			    this.coinbaseHash = value;
		    }
	    }

	    [JsonProperty("coinbase_code", NullValueHandling = NullValueHandling.Ignore)]
	    public string CoinbaseCode { 
		    get { 
			    return this.coinbaseCode;
		    }
		    set { 
			    this.coinbaseCode = value;
		    }
	    }

	    /// <summary>
	    /// IsOpenToWork, IsProvidingService and ProvidingService are independent long? values.
	    /// OpenToWorkData stays a string that is not parsed here.
	    /// </summary>
	    [JsonProperty("is_open_to_work", NullValueHandling = NullValueHandling.Ignore)]
	    public long? IsOpenToWork { 
		    get { 
			    return this.isOpenToWork;
		    }
		    set { 
			    this.isOpenToWork = value;
		    }
	    }

	    [JsonProperty("is_providing_service", NullValueHandling = NullValueHandling.Ignore)]
	    public long? IsProvidingService { 
		    get { 
			    return this.isProvidingService;
		    }
		    set { 
			    this.isProvidingService = value;
		    }
	    }

	    [JsonProperty("providing_service", NullValueHandling = NullValueHandling.Ignore)]
	    public long? ProvidingService { 
		    get { 
			    return this.providingService;
		    }
		    set { 
			    this.providingService = value;
		    }
	    }

	    [JsonProperty("open_to_work_data", NullValueHandling = NullValueHandling.Ignore)]
	    public string OpenToWorkData { 
		    get { 
			    return this.openToWorkData;
		    }
		    set { 
			    this.openToWorkData = value;
		    }
	    }

	    [JsonProperty("okru", NullValueHandling = NullValueHandling.Ignore)]
	    public string Okru { 
		    get { 
			    return this.okru;
		    }
		    set { 
			    this.okru = value;
		    }
	    }

	    [JsonProperty("yoomoney_hash", NullValueHandling = NullValueHandling.Ignore)]
	    public string YoomoneyHash { 
		    get { 
			    return this.yoomoneyHash;
		    }
		    set { 
			    this.yoomoneyHash = value;
		    }
	    }

	    /// <summary>
	    /// Unlike most keys here, "ConversationId" is PascalCase. Its value is read as a number, so
	    /// a JSON value that cannot convert to a long makes reading fail.
	    /// </summary>
	    [JsonProperty("ConversationId", NullValueHandling = NullValueHandling.Ignore)]
	    public long? ConversationId { 
		    get { 
			    return this.conversationId;
		    }
		    set { 
			    this.conversationId = value;
		    }
	    }

	    [JsonProperty("securionpay_key", NullValueHandling = NullValueHandling.Ignore)]
	    public string SecurionpayKey { 
		    get { 
			    return this.securionpayKey;
		    }
		    set { 
			    this.securionpayKey = value;
		    }
	    }

	    /// <summary>
	    /// With no JsonProperty attribute, Newtonsoft's default rules serialize it under the key
	    /// "Selected". Because bool is not nullable, a JSON null for this key makes reading fail
	    /// instead of leaving false.
	    /// </summary>
	    public bool Selected { 
		    get { 
			    return this.selected;
		    }
		    set { 
			    this.selected = value;
		    }
	    }

	    /// <summary>
	    /// With no attribute, the ignore-null rule does not apply here. Under the serializer's
	    /// default settings a null ChatColor is written as "ChatColor":null, not left out.
	    /// </summary>
	    public string ChatColor { 
		    get { 
			    return this.chatColor;
		    }
		    set { 
			    this.chatColor = value;
		    }
	    }

	    /// <summary>
	    /// The JSON key is the property name "Type", and nothing here limits which strings it may
	    /// hold.
	    /// </summary>
	    public string Type { 
		    get { 
			    return this.type;
		    }
		    set { 
			    this.type = value;
		    }
	    }

	    /// <summary>
	    /// IsMute, IsPin and IsArchive are plain bools. A fresh object serializes each as false,
	    /// and the object cannot tell false from never set.
	    /// </summary>
	    public bool IsMute { 
		    get { 
			    return this.isMute;
		    }
		    set { 
			    this.isMute = value;
		    }
	    }

	    public bool IsPin { 
		    get { 
			    return this.isPin;
		    }
		    set { 
			    this.isPin = value;
		    }
	    }

	    public bool IsArchive { 
		    get { 
			    return this.isArchive;
		    }
		    set { 
			    this.isArchive = value;
		    }
	    }

	    /// <summary>
	    /// Independent of LastseenStatus and the other last-seen fields; setting one never changes
	    /// the others.
	    /// </summary>
	    public bool IsOnline { 
		    get { 
			    return this.isOnline;
		    }
		    set { 
			    this.isOnline = value;
		    }
	    }

	    /// <summary>
	    /// Uses the property name as its JSON key. Setter and getter do no more than store and
	    /// return it.
	    /// </summary>
	    public string SAppMainLater { 
		    get { 
			    return this.sAppMainLater;
		    }
		    set { 
			    this.sAppMainLater = value;
		    }
	    }

	    /// <summary>
	    /// SColorOnOff, SColorBackground and SColorForeground are stored as given; the class does
	    /// not parse or check any color format.
	    /// </summary>
	    public string SColorOnOff { 
		    get { 
			    return this.sColorOnOff;
		    }
		    set { 
			    this.sColorOnOff = value;
		    }
	    }

	    public string SColorBackground { 
		    get { 
			    return this.sColorBackground;
		    }
		    set { 
			    this.sColorBackground = value;
		    }
	    }

	    public string SColorForeground { 
		    get { 
			    return this.sColorForeground;
		    }
		    set { 
			    this.sColorForeground = value;
		    }
	    }

	    /// <summary>
	    /// TextColorFollowing and TextFollowing are set separately from IsFollowing, so their
	    /// values can disagree unless the caller updates them together.
	    /// </summary>
	    public string TextColorFollowing { 
		    get { 
			    return this.textColorFollowing;
		    }
		    set { 
			    this.textColorFollowing = value;
		    }
	    }

	    public string TextFollowing { 
		    get { 
			    return this.textFollowing;
		    }
		    set { 
			    this.textFollowing = value;
		    }
	    }

	    public string ColorFollow { 
		    get { 
			    return this.colorFollow;
		    }
		    set { 
			    this.colorFollow = value;
		    }
	    }

	    /// <summary>
	    /// Gender does not change this value, so the caller must set it whenever Gender changes.
	    /// </summary>
	    public string ColorGender { 
		    get { 
			    return this.colorGender;
		    }
		    set { 
			    this.colorGender = value;
		    }
	    }

	    /// <summary>
	    /// Separate from Verified, which is read from JSON. If nothing sets this, it stays null,
	    /// and under default settings it is written as "UVerified":null.
	    /// </summary>
	    public string UVerified { 
		    get { 
			    return this.uVerified;
		    }
		    set { 
			    this.uVerified = value;
		    }
	    }
	}
}
