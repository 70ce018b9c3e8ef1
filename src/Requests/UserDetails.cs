namespace GaldaLia.Requests
{
    /// <summary>
    /// The string tool under the name that the album, market and job requests use.
    /// </summary>
    internal static class UserDetails
    {
        internal static string BinaryD(string text) => InitializeWoWonder.DServer.BinaryD(text);
    }
}
