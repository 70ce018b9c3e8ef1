using System.Net.Http;
using System.Threading.Tasks;

namespace GaldaLia.Requests_Async
{
    internal static class RestClient
    {
        internal static HttpClient MyClient => HttpClientHelper.Client;

        internal static Task<HttpResponseMessage> HandleResponseAsync(System.Func<Task<HttpResponseMessage>> request, int retryCount) =>
            HttpClientHelper.ExecuteWithRetryAsync(request, retryCount);
    }
}
