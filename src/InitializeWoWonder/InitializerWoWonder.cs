namespace InitializeWoWonder
{
    internal static class InitializerWoWonder
    {
        internal const string ErrorNotWoWonder = "The site can't be reached";
        /// <summary>
        /// The same text as the other empty-token messages; keep them in step.
        /// </summary>
        internal const string ErrorNotAccess = "The access token is empty: sign in first";
    }
}
