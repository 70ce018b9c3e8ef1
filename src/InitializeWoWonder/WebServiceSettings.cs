namespace InitializeWoWonder
{
    internal static class WebServiceSettings
    {
        internal static class ErrorCheck
        {
            /// <summary>
            /// Fixed messages; the token one matches the others of its kind.
            /// </summary>
            internal const string WaitingClient = "The client is not set up: initialize the library first";
            internal const string WaitingAccessToken = "The access token is empty: sign in first";
        }
    }
}
