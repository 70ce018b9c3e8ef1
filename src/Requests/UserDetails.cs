namespace GaldaLia.Requests
{
    /// <summary>
    /// The user's session under the name that the album requests use.
    /// </summary>
    internal static class UserDetails
    {
        internal static string AccessToken => Current.AccessToken;
        internal static string UserId => Current.UserId;
    }
}
