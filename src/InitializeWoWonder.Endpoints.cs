namespace GaldaLia
{
    /// <summary>
    /// The endpoints of the site's API under the containers that the request files read them from.
    /// </summary>
    public partial class InitializeWoWonder
    {
        /// <summary>
        /// Not static, unlike its siblings, but it holds only static members, so no instance is
        /// needed.
        /// </summary>
        internal class WoWonder_Endpoints
        {
            internal static string SendGift_Api_Url => Endpoint("send-gift");
            internal static string GetFriends_Api_Url => Endpoint("get-friends");
            internal static string GetUserContacts_Api_Url => Endpoint("get-user-contacts");
            internal static string Endpoint_IsUserActive => Endpoint("is-user-active");
            internal static string Endpoint_Deleteuser => Endpoint("delete-user");
            internal static string Endpoint_Resend => Endpoint("resend");
            internal static string Endpoint_Resetpassword => Endpoint("reset-password");
        }

        /// <summary>
        /// WowonderAPI and the WoWonderAPI below differ only in case and are separate classes.
        /// </summary>
        internal static class WowonderAPI
        {
            internal static string UploadToServerApi => Endpoint("upload-to-server");
            internal static string BlockedUsersApi => Endpoint("blocked-users");
            internal static string GetSuggestionApi => Endpoint("get-suggestion");
            internal static string GetCommunityApi => Endpoint("get-community");
        }

        /// <summary>
        /// These four sit on InitializeWoWonder itself rather than in a nested class.
        /// </summary>
        internal static string Post_Actions => Endpoint("post-actions");
        internal static string Post_Data => Endpoint("post-data");
        internal static string Global_Post => Endpoint("global-post");
        internal static string Post_Trending => Endpoint("post-trending");

        internal static class OnWoWonder
        {
            /// <summary>
            /// Same text as ConnectionException and GaldaLia.TestConnection; change them together
            /// to keep the messages alike.
            /// </summary>
            internal const string WoWonder_Connection_Not_Available = "No connection to the internet";
            internal const string WoWonder_Error_AccessToken = "The access token is empty: sign in first";
        }

        internal static class PostsTypeObject
        {
            /// <summary>
            /// Built on read like every Endpoint, so it follows WebsiteUrl and ends in
            /// "?access_token=".
            /// </summary>
            internal static string Post => Endpoint("post");
            internal static string HidePost => Endpoint("hide-post");
        }

        internal static class WRequestType
        {
            internal static string PostFetchMemories => Endpoint("fetch-memories");
            internal static string PostSearchPosts => Endpoint("search-posts");
            internal static string PostUpdatePostApi => Endpoint("update-post");
        }

        internal static class WoWonderAPI
        {
            internal static class ApiLinks
            {
                /// <summary>
                /// Nested twice, so callers reach these as WoWonderAPI.ApiLinks.
                /// </summary>
                internal static string GlobalSearch => Endpoint("global-search");
                internal static string FetchLastActivities => Endpoint("fetch-last-activities");
                internal static string PostActionsV2 => Endpoint("post-actions-v2");
            }
        }

        /// <summary>
        /// Shares its name with InitializeBriteRio.ApiUrls but is a separate class; Urls.GroupChat
        /// reads from this one.
        /// </summary>
        internal static class ApiUrls
        {
            internal static string SessionsObjectApiUrl => Endpoint("sessions");
            internal static string AdminWalletObjectApiUrl => Endpoint("admin-wallet");
            internal static string CheckCommentsLive => Endpoint("check-comments-live");
            internal static string DeleteStory => Endpoint("delete-story");
            internal static string GetUserStories => Endpoint("get-user-stories");
            internal static string GetStoryById => Endpoint("get-story-by-id");
            internal static string GetPageData => Endpoint("get-page-data");
            internal static string BlogComments => Endpoint("blog-comments");
            internal static string GroupChat => Endpoint("group-chat");
            internal static string HoldOrJob => Endpoint("hold-or-job");
            internal static string ReportPage => Endpoint("report-page");
            internal static string GetRecommendedPages => Endpoint("get-recommended-pages");
            internal static string GetBoostedPages => Endpoint("get-boosted-pages");
        }

        internal static class Endpoints
        {
            /// <summary>
            /// Built on read through Endpoint, so each address ends in "?access_token=" for the
            /// caller to fill.
            /// </summary>
            internal static string AddUserKeys => Endpoint("add-user-keys");
            internal static string CreateAdvertiseUrl => Endpoint("create-advertise");
            internal static string GetPostByTypeUrl => Endpoint("get-post-by-type");
            internal static string GetAlbumsUrl => Endpoint("get-albums");
            internal static string CreateAlbumUrl => Endpoint("create-album");
            /// <summary>
            /// The same address as CreateAlbumUrl under a second name, so both always agree.
            /// </summary>
            internal static string CreateAlbum => CreateAlbumUrl;
            internal static string AddImageToAlbumUrl => Endpoint("add-image-to-album");
            internal static string GetArticles => Endpoint("get-articles");
            internal static string JoinGroup => Endpoint("join-group");
            internal static string GetGroupData => Endpoint("get-group-data");
            internal static string UpdateGroupData => Endpoint("update-group-data");
        }

        internal static class WoWonderAPIName
        {
            internal static string JsonPostLink => Endpoint("json-post");
        }

        /// <summary>
        /// The payment provider's addresses, which the CashFree requests call directly: settings that
        /// start at the provider's own live and test addresses (tests point them at the stand-in).
        /// </summary>
        public static class Config
        {
            /// <summary>
            /// Absolute and settable, so the CashFree requests can be pointed at other hosts;
            /// neither is built from WebsiteUrl.
            /// </summary>
            public static string CashFreeBaseLive { get; set; } = "https://api.cashfree.com";
            public static string CashFreeBaseSandbox { get; set; } = "https://test.cashfree.com";
            /// <summary>
            /// Unlike the two above, this one is on the site and carries the access token
            /// parameter.
            /// </summary>
            internal static string CashFreeApiUrl => Endpoint("cash-free");
        }

        internal static class Settings
        {
            /// <summary>
            /// Built on read, so it follows the current WebsiteUrl.
            /// </summary>
            internal static string ApiServiceUrl => Endpoint("api-service");
            internal static string ApiEndpoint => Endpoint("api-endpoint");
        }

        internal static class APIRequestController
        {
            internal static string API => Endpoint("request-controller");
            /// <summary>
            /// Built on read through Endpoint, so it follows WebsiteUrl and ends in
            /// "?access_token=".
            /// </summary>
            internal static string UploadBankReceipt => Endpoint("upload-bank-receipt");
        }

        internal static class ApiUris
        {
            /// <summary>
            /// Built on read, so every chat address follows the current WebsiteUrl.
            /// </summary>
            internal static string MuteChatsInfo => Endpoint("mute-chats-info");
            internal static string GetArchivedChats => Endpoint("get-archived-chats");
            internal static string GetPinChats => Endpoint("get-pin-chats");
            internal static string ReactMessageApi => Endpoint("react-message");
            internal static string PinMessageApi => Endpoint("pin-message");
        }

        /// <summary>
        /// This Client is nested in InitializeWoWonder; Requests.Client, read by SiteApi, is a
        /// different type.
        /// </summary>
        internal static class Client
        {
            internal static string CallTwilioUrl => Endpoint("call-twilio");
            internal static string CallAgoraUrl => Endpoint("call-agora");
        }

        internal static class Link
        {
            /// <summary>
            /// Built on read, so every group address follows the current WebsiteUrl.
            /// </summary>
            internal static string GetGroupJoinRequests_api => Endpoint("get-group-join-requests");
            internal static string GetGroupMembers_api => Endpoint("get-group-members");
            internal static string GetNotInGroupMembers_api => Endpoint("get-not-in-group-members");
            internal static string MakeGroupUserAdmin_api => Endpoint("make-group-user-admin");
            internal static string RemoveGroupMember_api => Endpoint("remove-group-member");
        }

        internal static class Urls
        {
            internal static string Groups => Endpoint("groups");
            /// <summary>
            /// Reuses ApiUrls.GroupChat, so both names always give the same address.
            /// </summary>
            internal static string GroupChat => ApiUrls.GroupChat;
            internal static string ReportGroup => Endpoint("report-group");
            /// <summary>
            /// Built on read through Endpoint, so the caller appends the token after "=".
            /// </summary>
            internal static string CreateAccount => Endpoint("create-account");
            internal static string ResetPasswordEmail => Endpoint("reset-password-email");
            internal static string TwoFactor => Endpoint("two-factor");
            internal static string ActiveAccount => Endpoint("active-account");
        }
    }
}
