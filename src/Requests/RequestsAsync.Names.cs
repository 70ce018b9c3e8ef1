using System.Net.Http;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        private const string ErrorEmail = "Error: ";

        private static HttpClient ClientHttp() => HttpClientHelper.Client;

        public static partial class Global
        {
            internal static HttpClient HttpClient => HttpClientHelper.Client;

            internal static System.Threading.Tasks.Task<HttpResponseMessage> PostResponse(string url, HttpContent content) => Client.PostAsync(url, content);

            internal static string Get_boosted_Posts => InitializeWoWonder.Endpoint("get-boosted-posts");
            internal static string Share_posts => InitializeWoWonder.Endpoint("share-posts");
            internal static string PostActions => InitializeWoWonder.Endpoint("post-actions");
            internal static string Add_Poll_Post => InitializeWoWonder.Endpoint("add-poll-post");
        }
    }
}
