namespace GaldaLia.Requests
{
    /// <summary>
    /// The endpoints, messages and labels that the request files read from Client.
    /// </summary>
    internal class Client
    {
        internal const string ErrorMessage = "Error Message: ";
        /// <summary>
        /// Each nameof constant holds its own name as text, so Security is "Security".
        /// </summary>
        internal const string ExceptionCertificatesStore = nameof(ExceptionCertificatesStore);
        internal const string ExceptionAccessTokenIsEmpty = nameof(ExceptionAccessTokenIsEmpty);
        internal const string Security = nameof(Security);
        internal static string Like_Page_Api => InitializeWoWonder.Endpoint("like-page");
        internal static string Get_Page_Data_Api => InitializeWoWonder.ApiUrls.GetPageData;
        internal static string Delete_Offer_Api => InitializeWoWonder.Endpoint("delete-offer");
        internal static string Update_Page_Data_Api => InitializeWoWonder.Endpoint("update-page-data");
        internal const string WRONG = nameof(WRONG);

        internal static class ExceptionsText
        {
            internal const string _NoConnection = nameof(_NoConnection);
            internal const string _TokenIsEmpty = nameof(_TokenIsEmpty);
            internal const string _LoadedNull = "The site answered nothing: ";
            internal const string NoConnection = "No connection to the internet";
            internal const string EmptyAccessToken = "The access token is empty: sign in first";
        }

        internal const string ErrorText = "Error: ";
        internal const string ConnectionNotAvailable = "No connection to the internet";
        internal const string ExceptionException = "Error: ";
        internal const string Type = "type";
        /// <summary>
        /// Read on every access, so it reflects the current sign-in rather than a value captured
        /// when Client was first used.
        /// </summary>
        internal static string AccessToken => Current.AccessToken;

        /// <summary>
        /// Hands the key back unchanged, so callers receive the key text itself.
        /// </summary>
        internal static string GetValue(string key) => key;

        internal enum E_RequestApi
        {
            Funding,
            Games
        }

        internal static class DisplayTextClass
        {
            internal const string TextNotConnectedException = "No connection to the internet";
            internal const string TextError = "The site data is empty: set the library up first";
            internal const string TextErrorException = "Error:";
        }

        internal static class WoExceptionHandler
        {
            /// <summary>
            /// The reporter takes the method name before the class name, so the two arguments swap
            /// places here.
            /// </summary>
            internal static void ExceptionHandle(System.Exception exception, string className, string methodName) =>
                Methods.DisplayReportResultTrack(exception, methodName, className);
        }

        internal static string GetUrlNotAvailable() => "The site is not available: set the library up first";
        internal static string GetAccessTokenUnavailable() => "The access token is empty: sign in first";
    }
}
