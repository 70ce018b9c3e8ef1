namespace InitializeWoWonder
{
    internal static class ConfigAccount
    {
        internal static string AccessToken => GaldaLia.Current.AccessToken;
    }
}
