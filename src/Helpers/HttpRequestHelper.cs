using System.Net.Http;
using System.Threading.Tasks;

namespace GaldaLia.Helpers
{
    internal static class HttpRequestHelper
    {
        internal static HttpClient Client => HttpClientHelper.Client;

        internal static Task<HttpResponseMessage> ExecuteAsync(System.Func<Task<HttpResponseMessage>> request, int retryCount) =>
            HttpClientHelper.ExecuteWithRetryAsync(request, retryCount);
    }
}
