using System.Net.Http;
using System.Threading.Tasks;

namespace GaldaLia.Requests
{
    /// <summary>
    /// The names that the request files give the HTTP client, its retries and their messages.
    /// </summary>
    internal static class Client
    {
        internal const string ErrorMessage = "Error Message: ";
        internal const string ExceptionCertificatesStore = nameof(ExceptionCertificatesStore);
        internal const string ExceptionAccessTokenIsEmpty = nameof(ExceptionAccessTokenIsEmpty);

        internal static HttpClient GaldaLia => HttpClientHelper.Client;

        internal static Task<HttpResponseMessage> ExecuteWithRetryAsync(Task<HttpResponseMessage> request, int retryCount = 4) =>
            HttpClientHelper.ExecuteWithRetryAsync(request, retryCount);
    }
}
