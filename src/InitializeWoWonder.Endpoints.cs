namespace GaldaLia
{
    /// <summary>
    /// The endpoints of the site's API under the containers that the request files read them from.
    /// </summary>
    public partial class InitializeWoWonder
    {
        internal static class WoWonder_Endpoints
        {
            internal static string Endpoint_IsUserActive => Endpoint("is-user-active");
            internal static string Endpoint_Deleteuser => Endpoint("delete-user");
            internal static string Endpoint_Resend => Endpoint("resend");
            internal static string Endpoint_Resetpassword => Endpoint("reset-password");
        }

        internal static class Urls
        {
            internal static string CreateAccount => Endpoint("create-account");
            internal static string ResetPasswordEmail => Endpoint("reset-password-email");
            internal static string TwoFactor => Endpoint("two-factor");
            internal static string ActiveAccount => Endpoint("active-account");
        }
    }
}
