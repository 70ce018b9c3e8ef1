namespace GaldaLia
{
    public partial class InitializeWoWonder
    {
        /// <summary>
        /// What Dd answers (the site's address and whether it is extended), and the endpoints that the
        /// request files read from InitializeWoWonder.Api.
        /// </summary>
        internal class SiteApi
        {
            internal string API;
            internal bool IsExtended;

            /// <summary>
            /// Lets a (string, bool) tuple be assigned straight to a SiteApi, so SiteApi s = (url,
            /// true) sets API to url and IsExtended to true.
            /// </summary>
            public static implicit operator SiteApi((string API, bool IsExtended) answer) => new SiteApi { API = answer.API, IsExtended = answer.IsExtended };

            /// <summary>
            /// Instance properties, but they never read API; like every Endpoint they build on
            /// WebsiteUrl.
            /// </summary>
            internal string GetGroups => Endpoint("get-groups");
            internal string GroupAdd => Endpoint("group-add");
            internal string DeleteGroup => Endpoint("delete-group");
            /// <summary>
            /// The one address here taken from Requests.Client instead of Endpoint.
            /// </summary>
            internal string UpdatePageData => Requests.Client.Update_Page_Data_Api;
            internal string CreatePage => Endpoint("create-page");
            internal string RatePage => Endpoint("rate-page");
            internal string BoostPage => Endpoint("boost-page");
            internal string GetReviews => Endpoint("get-reviews");
            internal string APiUrl => Endpoint("api");
            internal string APiUrlV2 => Endpoint("api-v2");
            internal string GetPinMessageUri => Endpoint("get-pin-message");
            internal string FavoriteMessageUri => Endpoint("favorite-message");
            internal string GetFavoriteMessageUri => Endpoint("get-favorite-message");
            internal string ForwardMessageUri => Endpoint("forward-message");
            internal string ListeningMessageUri => Endpoint("listening-message");
        }
    }
}
