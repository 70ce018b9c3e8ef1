using AppCore;

namespace GaldaLia
{
    public partial class InitializeWoWonder
    {
        /// <summary>
        /// The one DE instance, under the other names that the files give it.
        /// </summary>
        internal static DE StringCipher => DServer;
        internal static DE Instance => DServer;
        internal static DE Core => DServer;
        internal static DE Tools => DServer;

        internal static bool IsStillRuning => CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo;

        internal class WoWonderTools : Requests.WoWonderTools
        {
        }

        /// <summary>
        /// An endpoint of the site's API, computed when read; callers append the session.
        /// </summary>
        internal static string Endpoint(string name) => WebsiteUrl + "/api/" + name + "?access_token=";
    }
}
