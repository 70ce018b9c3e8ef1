using System.Net.Http;
using System.Threading.Tasks;
using GaldaLia;

namespace InitializeWoWonder
{
    /// <summary>
    /// The HTTP client, its retries and the chat readers under the names that the chat requests use.
    /// </summary>
    internal static class WebClient
    {
        internal static HttpClient Client => HttpClientHelper.Client;

        internal static Task<HttpResponseMessage> RunWithRetryAsync(System.Func<Task<HttpResponseMessage>> request, int retryCount) =>
            HttpClientHelper.ExecuteWithRetryAsync(request, retryCount);

        internal static Task<(int apiStatus, object respond)> GetChatAsync(HttpResponseMessage response) => HttpClientHelper.ReadLastChatAsync(response);

        internal static Task<(int apiStatus, object respond)> FetchUserMessagesAsync(HttpResponseMessage response) => HttpClientHelper.ReadUserMessagesAsync(response);
    }
}
