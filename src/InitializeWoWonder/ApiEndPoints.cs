namespace InitializeWoWonder
{
    /// <summary>Endpoint names after WoWonderTools.GetMainApiDomain(); callers append the session.</summary>
    internal static class ApiEndPoints
    {
        /// <summary>
        /// Relative: each goes after GetMainApiDomain(), and the token goes after "=".
        /// </summary>
        internal const string CreateGroup = "create-group?access_token=";
        internal const string JoinRequestAction = "join-request-action?access_token=";
        internal const string UpdateGroupAvatar = "update-group-avatar?access_token=";
        internal const string UpdateGroupCover = "update-group-cover?access_token=";
    }
}
