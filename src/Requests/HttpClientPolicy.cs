using System.Net.Http;
using System.Threading.Tasks;

namespace GaldaLia.Requests
{
    internal static class HttpClientPolicy
    {
        internal static HttpClient Http => HttpClientHelper.Client;

        internal static Task<HttpResponseMessage> ExecuteAsync(System.Func<Task<HttpResponseMessage>> request, int retryCount) =>
            HttpClientHelper.ExecuteWithRetryAsync(request, retryCount);
    }
}
