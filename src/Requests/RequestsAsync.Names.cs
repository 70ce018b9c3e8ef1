namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        private const string ErrorEmail = "Error: ";

        public static partial class Global
        {
            internal class Client : Requests.Client
            {
            }

            /// <summary>
            /// Expression-bodied, so InitializeWoWonder.Endpoint runs again on every read and the
            /// result is never cached.
            /// </summary>
            internal static string Get_boosted_Posts => InitializeWoWonder.Endpoint("get-boosted-posts");
            internal static string Share_posts => InitializeWoWonder.Endpoint("share-posts");
            internal static string PostActions => InitializeWoWonder.Post_Actions;
            internal static string Add_Poll_Post => InitializeWoWonder.Endpoint("add-poll-post");
        }
    }
}
