using System.Net.Http;
using System.Threading.Tasks;

namespace GaldaLia.Requests
{
    internal static class ClientRequest
    {
        internal static HttpClient Client => HttpClientHelper.Client;

        internal static Task<HttpResponseMessage> ExecuteWithRetryAsync(System.Func<Task<HttpResponseMessage>> request, int retryCount) =>
            HttpClientHelper.ExecuteWithRetryAsync(request, retryCount);
    }
}
