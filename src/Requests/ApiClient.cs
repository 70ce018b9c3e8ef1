using System.Net.Http;
using System.Threading.Tasks;

namespace GaldaLia.Requests
{
    /// <summary>
    /// The HTTP client and its retries under the names that the user settings requests use.
    /// </summary>
    internal static class ApiClient
    {
        internal static HttpClient Http => HttpClientHelper.Client;

        internal static HttpClient Client => HttpClientHelper.Client;

        internal static Task<HttpResponseMessage> RetryPolicy(System.Func<Task<HttpResponseMessage>> request, int retryCount) => RetryAsync(request, retryCount);

        internal static Task<HttpResponseMessage> ExecuteAsync(System.Func<Task<HttpResponseMessage>> request, int retryCount) => RetryAsync(request, retryCount);

        internal static Task<HttpResponseMessage> RetryAsync(System.Func<Task<HttpResponseMessage>> request, int retryCount) =>
            HttpClientHelper.ExecuteWithRetryAsync(request, retryCount);
    }
}
