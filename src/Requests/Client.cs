using System.Net.Http;
using System.Threading.Tasks;

namespace GaldaLia.Requests
{
    /// <summary>
    /// The names that the request files give the HTTP client, its retries and their messages.
    /// </summary>
    internal class Client
    {
        internal const string ErrorMessage = "Error Message: ";
        internal const string ExceptionCertificatesStore = nameof(ExceptionCertificatesStore);
        internal const string ExceptionAccessTokenIsEmpty = nameof(ExceptionAccessTokenIsEmpty);
        internal const string Security = nameof(Security);
        internal static string Like_Page_Api => InitializeWoWonder.Endpoint("like-page");
        internal static string Get_Page_Data_Api => InitializeWoWonder.Endpoint("get-page-data");
        internal static string Delete_Offer_Api => InitializeWoWonder.Endpoint("delete-offer");
        internal static string Update_Page_Data_Api => InitializeWoWonder.Endpoint("update-page-data");
        internal const string WRONG = nameof(WRONG);

        internal static HttpClient GaldaLia => HttpClientHelper.Client;
        internal static class ExceptionsText
        {
            internal const string _NoConnection = nameof(_NoConnection);
            internal const string _TokenIsEmpty = nameof(_TokenIsEmpty);
            internal const string _LoadedNull = "The site answered nothing: ";
            internal const string NoConnection = "No connection to the internet";
            internal const string EmptyAccessToken = "The access token is empty: sign in first";
        }

        internal const string ErrorText = "Error: ";
        internal static HttpClient PhpSession => HttpClientHelper.Client;

        internal static Task<HttpResponseMessage> GetUniversalRequest(Task<HttpResponseMessage> request, int retryCount) => ExecuteWithRetryAsync(request, retryCount);

        internal static HttpClient HttpClient => HttpClientHelper.Client;
        internal static HttpClient WebClient3 => HttpClientHelper.Client;
        internal static string Json => AppCore.DE.Js;

        internal static string GetUrlNotAvailable() => "The site is not available: set the library up first";
        internal static string GetAccessTokenUnavailable() => "The access token is empty: sign in first";

        internal static Task<HttpResponseMessage> ExecuteRequestAsync(Task<HttpResponseMessage> request, int retryCount) => ExecuteWithRetryAsync(request, retryCount);

        internal static Task<HttpResponseMessage> ExecuteWithRetry(Task<HttpResponseMessage> request, int retryCount) => ExecuteWithRetryAsync(request, retryCount);

        internal static Task<(int apiStatus, object respond)> GetPostsData(HttpResponseMessage response) => HttpClientHelper.ReadPostAsync(response);

        internal static Task<HttpResponseMessage> PostAsync(string url, HttpContent content) => HttpClientHelper.Client.PostAsync(url, content);

        internal static Task<HttpResponseMessage> ExecuteWithRetryAsync(Task<HttpResponseMessage> request, int retryCount = 4) =>
            HttpClientHelper.ExecuteWithRetryAsync(request, retryCount);
    }
}
