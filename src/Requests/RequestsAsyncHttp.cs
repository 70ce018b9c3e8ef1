using System.Net.Http;
using System.Threading.Tasks;

namespace GaldaLia.Requests
{
    /// <summary>
    /// The HTTP client and its retries under the names that the sign-up requests use.
    /// </summary>
    internal static class RequestsAsyncHttp
    {
        internal static HttpClient Client => HttpClientHelper.Client;

        internal static Task<HttpResponseMessage> ExecuteAsync(System.Func<Task<HttpResponseMessage>> request, int retryCount = 4) =>
            HttpClientHelper.ExecuteWithRetryAsync(request, retryCount);
    }
}
