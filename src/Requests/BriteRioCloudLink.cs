namespace GaldaLia.Requests
{
    /// <summary>
    /// Endpoints of the site's API that the sign-in requests read.
    /// </summary>
    internal static class BriteRioCloudLink
    {
        internal static string Url_LoginApi => InitializeWoWonder.Endpoint("login");
        internal static string Url_LoginSocialApi => InitializeWoWonder.Endpoint("login-social");
        internal static string Url_DeleteTokenApi => InitializeWoWonder.Endpoint("delete-token");
    }
}
