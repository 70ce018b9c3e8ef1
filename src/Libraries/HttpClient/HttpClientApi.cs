namespace GaldaLia.Libraries.HttpClient
{
    internal static class HttpClientApi
    {
        internal static System.Net.Http.HttpClient Client => HttpClientHelper.Client;
    }
}
