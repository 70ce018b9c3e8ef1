using System.Threading.Tasks;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;

namespace AppCore
{
    /// <summary>
    /// The site data that Initialize was given, and the string tool of the library.
    /// The data is a small JSON object: {"url": "...", "server_key": "...", "is_extended": false}.
    /// </summary>
    internal class DE
    {
        internal static string Js = "";
        internal static string Ps;
        internal static string App;
        internal static RegistryKey Key => Registry.CurrentUser;

        internal string BinaryD(string text) => text;

        internal string BinaryD(string text, int key) => text;

        /// <summary>An address on the site: its address, "/", then the text as it stands.</summary>
        internal string WoWonderToApi(string text) => Q(Js) + "/" + text;

        internal string Q(string js) => Field(js, "url");

        internal string A(string js) => Field(js, "server_key");

        internal Task<(string API, bool IsExtended)> Dd(string data, string packageName)
        {
            Js = data ?? "";
            App = packageName;
            var address = Q(Js);
            if (string.IsNullOrEmpty(address))
                return Task.FromResult<(string, bool)>((null, false));

            return Task.FromResult((address, JObject.Parse(Js).Value<bool?>("is_extended") == true));
        }

        private static string Field(string js, string name) => string.IsNullOrEmpty(js) ? "" : JObject.Parse(js).Value<string>(name) ?? "";
    }
}
