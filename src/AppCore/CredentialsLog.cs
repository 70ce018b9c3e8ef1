namespace AppCore
{
    /// <summary>The user's session and id under the names that the article requests use.</summary>
    internal static class CredentialsLog
    {
        internal static string AccessTokenBriteRio => GaldaLia.Current.AccessToken;
        internal static string UserIdBriteRio => GaldaLia.Current.UserId;
    }
}
