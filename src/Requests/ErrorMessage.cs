namespace GaldaLia.Requests
{
    internal static class ErrorMessage
    {
        /// <summary>
        /// Thrown both when the library is not set up and when the token is empty, so callers
        /// cannot tell the two apart.
        /// </summary>
        internal const string BriteRioErrorLogin = "The library is not set up, or the user is not signed in";
        internal const string ConnectionException = "The request failed: ";
    }
}
