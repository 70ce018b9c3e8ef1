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
        /// Ends the user's session in the app.
        /// </summary>
        public static void LogOut_User()
        {
            AccessToken = null;
        }
    }
}
