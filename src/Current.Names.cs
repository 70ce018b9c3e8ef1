using AppCore;

namespace GaldaLia
{
    public static partial class Current
    {
        /// <summary>
        /// The site data once the library is set up, else null.
        /// </summary>
        internal static DE BriteRioAPiConfigration => CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo ? InitializeWoWonder.DServer : null;

        /// <summary>
        /// The signed-in user's id, which the app sets beside AccessToken (sign-in answers it).
        /// </summary>
        public static string UserId { get; set; }

        internal static string KillPlease() => nameof(KillPlease);
        internal static string TempersPlease() => nameof(TempersPlease);

        internal static string ServerUrl => InitializeWoWonder.WebsiteUrl;

        internal static string ServerKey => InitializeWoWonder.ServerKey;

        internal const string ErrorMassageSslPinning = "The library is not set up: its connection to the site is not trusted";
        internal const string ErrorMassageAccessToken = "The access token is empty: sign in first";
        internal const string ErorrRequestMessage = "The request failed: ";

        /// <summary>
        /// Ends the user's session in the app.
        /// </summary>
        internal static void LogOut_User()
        {
            AccessToken = null;
        }
    }
}
