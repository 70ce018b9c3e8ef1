using System.Net.Http;
using System.Threading.Tasks;

namespace GaldaLia.Requests
{
    internal static class ApiRequest
    {
        internal const string ServerApiName = "type";
        internal static HttpClient Client => HttpClientHelper.Client;
        internal static HttpClient Request => HttpClientHelper.Client;
        internal static HttpClient HttpClient => HttpClientHelper.Client;

        internal static Task<HttpResponseMessage> ApplyRequest(System.Func<Task<HttpResponseMessage>> request, int retryCount) => RetryAsync(request, retryCount);

        internal static Task<HttpResponseMessage> AwaitResponseAsync(System.Func<Task<HttpResponseMessage>> request, int retryCount) => RetryAsync(request, retryCount);

        internal static Task<(int apiStatus, object respond)> ReadJsonStreamAsync(HttpResponseMessage response) => HttpClientHelper.ReadPagesAsync(response);

        /// <summary>
        /// Posts a form to the site through the one client, with its retries. The request's name and
        /// session label the call; the session is already in the address.
        /// </summary>
        internal static Task<HttpResponseMessage> PostData(string requestName, string accessToken, string url, HttpContent content) =>
            HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(url, content));

        internal static string GetTokenKey() => Current.AccessToken;

        internal static string ExceptionClientCode(string code) => code;

        internal static Task<HttpResponseMessage> PostAsync(string url, HttpContent content) => HttpClientHelper.Client.PostAsync(url, content);

        internal static Task<HttpResponseMessage> GetResponsePostAsync(string url, HttpContent content) => HttpClientHelper.Client.PostAsync(url, content);

        internal static Task<HttpResponseMessage> RequestDataApiAsync(System.Func<Task<HttpResponseMessage>> request, int retryCount) => RetryAsync(request, retryCount);

        internal static Task<(int apiStatus, object respond)> GetResponseApi(HttpResponseMessage response) => HttpClientHelper.ReadProductsAsync(response);

        internal static Task<HttpResponseMessage> RequestApiAsync(System.Func<Task<HttpResponseMessage>> request, int retryCount) => RetryAsync(request, retryCount);

        internal static Task<HttpResponseMessage> RetryAsync(System.Func<Task<HttpResponseMessage>> request, int retryCount) =>
            HttpClientHelper.ExecuteWithRetryAsync(request, retryCount);

        internal static Task<(int apiStatus, object respond)> GetUsersListFromApi(HttpResponseMessage response) => HttpClientHelper.ReadUserDataAsync(response);

        internal static Task<(int apiStatus, object respond)> GetGeneralDataFromApi(HttpResponseMessage response) => HttpClientHelper.ReadGeneralDataAsync(response);

        internal static Task<(int apiStatus, object respond)> GetFriendsApiAsync(HttpResponseMessage response) => HttpClientHelper.ReadFriendsAsync(response);
    }
}
