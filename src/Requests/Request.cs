using System.Net.Http;
using System.Threading.Tasks;

namespace GaldaLia.Requests
{
    /// <summary>
    /// The HTTP client, its retries and the posts reader under the names that the boosted, share,
    /// reaction and poll requests use.
    /// </summary>
    internal static class Request
    {
        internal static HttpClient HttpClient => HttpClientHelper.Client;

        internal static Task<HttpResponseMessage> WaitAsync(System.Func<Task<HttpResponseMessage>> request, int retryCount) =>
            HttpClientHelper.ExecuteWithRetryAsync(request, retryCount);

        internal static Task<(int apiStatus, object respond)> GetApiResponse(HttpResponseMessage response) => HttpClientHelper.ReadPostAsync(response);
    }
}
