namespace GaldaLia.Requests
{
    /// <summary>
    /// The user's session, id and the string tool under the name that the album, market and job requests use.
    /// </summary>
    internal static class UserDetails
    {
        internal static string AccessToken => Current.AccessToken;
        internal static string UserId => Current.UserId;

        internal static string BinaryD(string text) => InitializeWoWonder.DServer.BinaryD(text);

        internal static string GetAccessToken(string js) => Current.AccessToken;

        internal static string GetHash(string js) => Current.AccessToken;
    }
}
