using System.Net.Http;
using System.Threading.Tasks;

namespace GaldaLia.Requests
{
    internal static class ApiHttp
    {
        internal static HttpClient Client => HttpClientHelper.Client;

        internal static Task<HttpResponseMessage> RunAsync(System.Func<Task<HttpResponseMessage>> request, int retryCount) =>
            HttpClientHelper.ExecuteWithRetryAsync(request, retryCount);
    }
}
