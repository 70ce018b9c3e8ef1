namespace GaldaLia.Requests
{
    /// <summary>
    /// The error reporter under the name that the gift and friends requests use.
    /// </summary>
    internal static class AppTools
    {
        internal const string ErrorFoundDevice = "The library is not set up on this device";
        internal const string NotTokenFound = "The access token is empty: sign in first";

        /// <summary>
        /// Returns the key itself, so callers get the key text back and no lookup is made.
        /// </summary>
        internal static string GetLanguageValue(string key) => key;

        internal static class ErrorCode
        {
            internal const string ERROR_100 = "No connection to the internet";
            internal const string ERROR_101 = "The access token is empty: sign in first";
        }

        internal static class GetResources
        {
            internal const string Message_No_Internet = "No connection to the internet";
            internal const string Message_Unable_Authenticate = "Unable to authenticate: set the library up and sign in first";
        }

        /// <summary>
        /// Lets the requests reach the error reporter as AppTools.Methods; this class adds no
        /// members of its own.
        /// </summary>
        internal class Methods : Requests.Methods
        {
        }
    }
}
