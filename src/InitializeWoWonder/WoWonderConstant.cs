namespace InitializeWoWonder
{
    internal static class WoWonderConstant
    {
        /// <summary>The site address with a trailing slash: callers append "app_api.php...".</summary>
        internal static string WebsiteUrl => GaldaLia.InitializeWoWonder.WebsiteUrl + "/";
    }
}
