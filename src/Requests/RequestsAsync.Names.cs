using System.Net.Http;
using System.Threading.Tasks;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        private const string ErrorEmail = "Error: ";

        internal static class Api
        {
            internal static HttpClient Api_Client => HttpClientHelper.Client;

            internal static Task<HttpResponseMessage> ExecuteAsync(System.Func<Task<HttpResponseMessage>> request, int retryCount) =>
                HttpClientHelper.ExecuteWithRetryAsync(request, retryCount);
        }

        private static HttpClient ClientHttp() => HttpClientHelper.Client;

        public static partial class Global
        {
            internal static HttpClient HttpClient => HttpClientHelper.Client;

            internal class Client : Requests.Client
            {
            }

            internal static Task<HttpResponseMessage> ExecuteWithRetryAsync(System.Func<Task<HttpResponseMessage>> request, int retryCount) =>
                HttpClientHelper.ExecuteWithRetryAsync(request, retryCount);

            internal static Task<HttpResponseMessage> RunRequestAsync(System.Func<Task<HttpResponseMessage>> request, int retryCount) =>
                HttpClientHelper.ExecuteWithRetryAsync(request, retryCount);

            internal static Task<HttpResponseMessage> PostResponse(string url, HttpContent content) => Client.PostAsync(url, content);

            internal static string Get_boosted_Posts => InitializeWoWonder.Endpoint("get-boosted-posts");
            internal static string Share_posts => InitializeWoWonder.Endpoint("share-posts");
            internal static string PostActions => InitializeWoWonder.Post_Actions;
            internal static string Add_Poll_Post => InitializeWoWonder.Endpoint("add-poll-post");
        }
    }
}
