namespace InitializeWoWonder
{
    internal static class Resources
    {
        internal static class Strings
        {
            /// <summary>
            /// These two hold their own names rather than text, so a caller shows the name.
            /// </summary>
            internal const string InternetIsDead = nameof(InternetIsDead);
            internal const string ErrorApiKeyNotFound = nameof(ErrorApiKeyNotFound);
            internal const string ErrorMessage = "Error: ";
            /// <summary>
            /// A prefix: the caller appends the detail after the colon and space.
            /// </summary>
            internal const string ErrorNoRespondServer = "The site answered nothing: ";
        }
    }
}
