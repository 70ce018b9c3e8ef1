using System.Net.Http;
using System.Threading.Tasks;

namespace GaldaLia.Library
{
    internal static class WebClientWrapper
    {
        internal static HttpClient Client => HttpClientHelper.Client;

        internal static Task<HttpResponseMessage> ExecuteWithRetry(System.Func<Task<HttpResponseMessage>> request, int retryCount) =>
            HttpClientHelper.ExecuteWithRetryAsync(request, retryCount);

        internal static Task<(int apiStatus, object respond)> GetResponseToDeserialize(HttpResponseMessage response) => HttpClientHelper.ReadLastChatAsync(response);
    }
}
