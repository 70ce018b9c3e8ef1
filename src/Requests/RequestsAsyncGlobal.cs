using System.Net.Http;
using System.Threading.Tasks;

namespace GaldaLia.Requests
{
    /// <summary>
    /// The HTTP client, its retries and the pages reader under the names that the page member requests use.
    /// </summary>
    internal static class RequestsAsyncGlobal
    {
        internal static HttpClient Client => HttpClientHelper.Client;

        internal static Task<HttpResponseMessage> WithRetryAsync(System.Func<Task<HttpResponseMessage>> request, int retryCount) =>
            HttpClientHelper.ExecuteWithRetryAsync(request, retryCount);

        internal static Task<(int apiStatus, object respond)> ResponseWebAvatar(HttpResponseMessage response) => HttpClientHelper.ReadPagesAsync(response);
    }
}
