using AppCore;

namespace GaldaLia
{
    /// <summary>
    /// The site data and the endpoints under the names that some request files give them.
    /// </summary>
    internal static class InitializeBriteRio
    {
        /// <summary>
        /// Every alias returns the same InitializeWoWonder.DServer, so all four always name one
        /// instance.
        /// </summary>
        internal static DE Core => InitializeWoWonder.DServer;
        internal static DE Coder => InitializeWoWonder.DServer;
        internal static DE Tools => InitializeWoWonder.DServer;
        internal static DE GlobalMethodsDE => InitializeWoWonder.DServer;
        internal static string WebsiteUrl => InitializeWoWonder.WebsiteUrl;

        internal static class Endpoints
        {
            /// <summary>
            /// Each address is built when read, so it follows the current WebsiteUrl and ends in
            /// "?access_token=" for the caller to fill.
            /// </summary>
            internal static string FetchCommonThings => InitializeWoWonder.Endpoint("fetch-common-things");
            internal static string SetPro => InitializeWoWonder.Endpoint("set-pro");
            internal static string UpdateTwoFactor => InitializeWoWonder.Endpoint("update-two-factor");
        }

        /// <summary>
        /// C# tells this class apart from Endpoints above by letter case alone; both must stay.
        /// </summary>
        internal static class EndPoints
        {
            internal static string AddPayPalOrderEndPoint => InitializeWoWonder.Endpoint("add-pay-pal-order");
            internal static string CreatePayPalPaymentEndPoint => InitializeWoWonder.Endpoint("create-pay-pal-payment");
        }

        internal static class UrlBriteRio
        {
            /// <summary>
            /// Built like the others through Endpoint, so it shares the "/api/" prefix and the
            /// trailing token parameter.
            /// </summary>
            internal static string GetBlogById => InitializeWoWonder.Endpoint("get-blog-by-id");
            internal static string GetCommentArticle => InitializeWoWonder.Endpoint("get-comment-article");
        }

        internal static class ApiService
        {
            internal static string ApiCreateEvent => InitializeWoWonder.Endpoint("create-event");
            internal static string ApiGetEvents => InitializeWoWonder.Endpoint("get-events");
            internal static string ApiGoToEvent => InitializeWoWonder.Endpoint("go-to-event");
            internal static string ApiInterestEvent => InitializeWoWonder.Endpoint("interest-event");
        }

        internal static class Api
        {
            internal static string GetNotInPageMembers => InitializeWoWonder.Endpoint("get-not-in-page-members");
            internal static string DeletePage => InitializeWoWonder.Endpoint("delete-page");
            internal static string PageAdd => InitializeWoWonder.Endpoint("page-add");
            internal static string MakePageAdmin => InitializeWoWonder.Endpoint("make-page-admin");
            internal static string GetSearchPages => InitializeWoWonder.Endpoint("get-search-pages");
            internal static string PaySeraUrl => InitializeWoWonder.Endpoint("pay-sera");
            internal static string StripeUrl => InitializeWoWonder.Endpoint("stripe");
        }

        internal static class API
        {
            /// <summary>
            /// Goes right after WebsiteUrl and matches the "/api/" that Endpoint inserts, so both
            /// ways give the same address.
            /// </summary>
            internal const string v1 = "/api/";
        }

        /// <summary>Endpoint names after WebsiteUrl + API.v1; callers append the session.</summary>
        internal static class Path
        {
            internal static class GlobalPath
            {
                internal static class Wallet
                {
                    /// <summary>
                    /// Relative: the caller puts WebsiteUrl + API.v1 before it and the token after,
                    /// giving site + "/api/withdrawal-request?access_token=" + token.
                    /// </summary>
                    internal const string WithdrawalRequest = "withdrawal-request?access_token=";
                }

                internal static class User
                {
                    internal const string GetUserData = "get-user-data?access_token=";
                    internal const string ReportUser = "report-user?access_token=";
                }
            }
        }

        internal static class UrlLinkHelper
        {
            /// <summary>
            /// Built through Endpoint each time it is read, so these addresses follow the current
            /// WebsiteUrl.
            /// </summary>
            internal static string Comments => InitializeWoWonder.Endpoint("comments");
            internal static string CommentReport => InitializeWoWonder.Endpoint("comment-report");
        }

        internal static class ApiUrls
        {
            /// <summary>
            /// A different class from InitializeWoWonder.ApiUrls; which one a call reads depends on
            /// how it qualifies the name.
            /// </summary>
            internal static string BlockUserUrl => InitializeWoWonder.Endpoint("block-user");
            internal static string UpdateUserDataUrl => InitializeWoWonder.Endpoint("update-user-data");
        }
    }
}
