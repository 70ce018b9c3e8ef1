namespace InitializeBriteRio
{
    internal static class PublicEr
    {
        /// <summary>
        /// One message covers both an unreachable site and an empty session.
        /// </summary>
        internal const string BriteRioTimeout = "The site can't be reached, or the session is empty";
    }
}
