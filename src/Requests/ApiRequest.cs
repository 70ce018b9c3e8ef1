using System.Net.Http;
using System.Threading.Tasks;

namespace GaldaLia.Requests
{
    internal static class ApiRequest
    {
        internal const string ServerApiName = "type";

        /// <summary>
        /// Posts a form to the site through the one client, with its retries. The request's name and
        /// session label the call; the session is already in the address.
        /// </summary>
        internal static Task<HttpResponseMessage> PostData(string requestName, string accessToken, string url, HttpContent content) =>
            HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(url, content));

        internal static string ExceptionClientCode(string code) => code;
    }
}
