namespace GaldaLia.RestApi
{
    /// <summary>
    /// Endpoints and the error labels under the names that Requests/RequestsAsync.Global.NotifyBirthdaysUsername.cs imports.
    /// </summary>
    internal static class ApiRequest
    {
        internal const string _className = "RequestsAsync.Global";
        internal const string _read = "Read";
        /// <summary>
        /// The trailing space stays so that the exception text follows directly after the colon.
        /// </summary>
        internal const string _textException = "Error: ";

        internal static class API_Request
        {
            /// <summary>
            /// These are properties, so each read asks Endpoint afresh rather than fixing a value
            /// when the type loads.
            /// </summary>
            internal static string s_stop_notify => InitializeWoWonder.Endpoint("stop-notify");
            internal static string s_get_friends_birthday => InitializeWoWonder.Endpoint("get-friends-birthday");
            internal static string s_check_username => InitializeWoWonder.Endpoint("check-username");
        }
    }
}
