namespace GaldaLia.Requests
{
    /// <summary>Resource keys that Client.GetValue looks up: hidden strings we don't have, each its own name.</summary>
    internal static class Resource_Client
    {
        internal const string Ex_api_check_Connection = nameof(Ex_api_check_Connection);
        internal const string Ex_User_not_logged = nameof(Ex_User_not_logged);
        internal const string Ex_api_error_response = nameof(Ex_api_error_response);
    }
}
