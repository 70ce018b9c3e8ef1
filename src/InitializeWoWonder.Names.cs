using System;
using AppCore;

namespace GaldaLia
{
    public partial class InitializeWoWonder
    {
        /// <summary>
        /// The one DE instance, under the other names that the files give it.
        /// </summary>
        internal static DE StringCipher => DServer;
        /// <summary>
        /// All these names return DServer itself, so reassigning DServer changes every one of them
        /// at once.
        /// </summary>
        internal static DE Instance => DServer;
        internal static DE Core => DServer;
        internal static DE Tools => DServer;
        internal static DE WoWonderAPi => DServer;
        internal static DE CoreTools => DServer;
        internal static DE Security => DServer;

        /// <summary>The name under which the group chat requests report their errors.</summary>
        internal static class WoWonderAPIRequest
        {
        }

        /// <summary>
        /// Another alias of DServer, apart from WoWonderAPi above.
        /// </summary>
        internal static DE WoWonderAPIs => DServer;
        /// <summary>
        /// Same text as OnWoWonder.WoWonder_Connection_Not_Available; keep the two in step.
        /// </summary>
        internal const string ConnectionException = "No connection to the internet";
        internal const string AccountException = "The site data is empty: set the library up first";

        internal static class WoWonderResourcesText
        {
            /// <summary>
            /// A fixed English message that no resource lookup translates.
            /// </summary>
            internal const string Please_login_first = "Please log in first";
        }

        /// <summary>
        /// Adds nothing to Requests.WoWonderTools; it only makes that type reachable under this
        /// nested name.
        /// </summary>
        internal class WoWonderTools : Requests.WoWonderTools
        {
        }

        internal static class WoWonder
        {
            /// <summary>
            /// Returns the key unchanged, so the key itself is the text that gets shown.
            /// </summary>
            internal static string GetTheLanguageFromJson(string key) => key;
        }

        internal static class ConfigWoWonder
        {
            /// <summary>
            /// These forward to DServer, and DE is a reference type (it can be null), so calling
            /// them before DServer is set throws NullReferenceException.
            /// </summary>
            internal static string BinaryD(string text, int key) => DServer.BinaryD(text, key);
            internal static string Q(string js) => DServer.Q(js);
            internal static string A(string js) => DServer.A(js);
            /// <summary>
            /// Built on read, so these follow the current WebsiteUrl.
            /// </summary>
            internal static string Server_Api_Nearby => Endpoint("nearby");
            internal static string Server_Api_NearbyBusinesses => Endpoint("nearby-businesses");
            internal static string Server_Api_Movies => Endpoint("movies");
        }

        /// <summary>The connection messages under the name that the nearby and movie requests use.</summary>
        internal static class GaldaLia
        {
            /// <summary>
            /// Same texts as the OnWoWonder messages; keep them in step.
            /// </summary>
            internal const string TestConnection = "No connection to the internet";
            internal const string TestConnectionToken = "The access token is empty: sign in first";
        }

        internal static class IoLogs
        {
            /// <summary>
            /// DisplayReportResultTrack takes the method name before the class name, so the order
            /// here swaps.
            /// </summary>
            internal static void Error(Exception exception, string className, string methodName, int line) =>
                Requests.Methods.DisplayReportResultTrack(exception, methodName, className, line);
        }

        internal static class WTokenKeys
        {
            /// <summary>
            /// The constant is its own name, "UserId".
            /// </summary>
            internal const string UserId = nameof(UserId);
        }

        internal static class WoWonderToolsFactory
        {
            /// <summary>
            /// DServer must be set before this call, as with ConfigWoWonder.
            /// </summary>
            internal static string BinaryD(string text) => DServer.BinaryD(text);

            /// <summary>
            /// Only the key "UserId" has a value, Current.UserId; any other key gives null.
            /// </summary>
            internal static string GetValue(string key) => key == WTokenKeys.UserId ? Current.UserId : null;

            /// <summary>
            /// Gives exactly what GetValue gives, for every key.
            /// </summary>
            internal static string EncodeString(string key) => GetValue(key);
        }

        /// <summary>
        /// An endpoint of the site's API, computed when read; callers append the session.
        /// </summary>
        internal static string Endpoint(string name) => WebsiteUrl + "/api/" + name + "?access_token=";
    }
}
