using System.Net.Http;
using System.Threading.Tasks;

namespace GaldaLia.Requests
{
    /// <summary>
    /// Retries and the search reader under the names that the search and activity requests use.
    /// </summary>
    internal static class RequestsAsyncHandler
    {
        internal static Task<HttpResponseMessage> SendApiRequestAsync(System.Func<Task<HttpResponseMessage>> request) => HttpClientHelper.ExecuteWithRetryAsync(request);

        internal static Task<(int apiStatus, object respond)> ResponseResult(HttpResponseMessage response) => HttpClientHelper.ReadSearchAsync(response);
    }
}
