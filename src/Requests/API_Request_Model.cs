namespace GaldaLia.Requests
{
    /// <summary>
    /// Endpoint names that WoWonderTools.GetApiLink turns into addresses.
    /// </summary>
    internal static class API_Request_Model
    {
        /// <summary>
        /// Bare names without "?access_token="; GetApiLink adds the rest.
        /// </summary>
        internal const string Get_Many_Users_Data = "get-many-users-data";
        internal const string Follow_Request = "follow-request";
        internal const string Get_Notifications = "get-notifications";
        internal const string Get_User_Data = "get-user-data";
        internal const string Follow_User = "follow-user";
    }
}
