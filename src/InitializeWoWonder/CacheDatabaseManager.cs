namespace InitializeWoWonder
{
    internal static class CacheDatabaseManager
    {
        internal static string GetAccessToken103() => GaldaLia.Current.AccessToken;
    }
}
