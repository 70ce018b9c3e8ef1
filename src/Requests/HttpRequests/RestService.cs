using System.Net.Http;
using System.Threading.Tasks;

namespace GaldaLia.Requests.HttpRequests
{
    internal static class RestService
    {
        internal static HttpClient Api => HttpClientHelper.Client;

        internal static Task<HttpResponseMessage> WithTimeout(System.Func<Task<HttpResponseMessage>> request, int retryCount) =>
            HttpClientHelper.ExecuteWithRetryAsync(request, retryCount);
    }
}
