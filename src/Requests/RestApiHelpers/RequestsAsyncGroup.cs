using System.Net.Http;
using System.Threading.Tasks;

namespace GaldaLia.Requests.RestApiHelpers
{
    internal static class RequestsAsyncGroup
    {
        internal static HttpClient Client => HttpClientHelper.Client;

        internal static Task<HttpResponseMessage> ExecuteWithRetryAsync(System.Func<Task<HttpResponseMessage>> request, int retryCount) =>
            HttpClientHelper.ExecuteWithRetryAsync(request, retryCount);

        internal static Task<(int apiStatus, object respond)> Get_From_Api_Post_Async(HttpResponseMessage response) => HttpClientHelper.ReadGroupsAsync(response);
    }
}
