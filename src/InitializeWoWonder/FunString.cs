using static GaldaLia.InitializeWoWonder;

namespace InitializeWoWonder
{
    internal static class FunString
    {
        /// <summary>
        /// The same calls as ConfigWoWonder; DServer must be set first.
        /// </summary>
        internal static string BinaryD(string text) => DServer.BinaryD(text);
        internal static string Q(string js) => DServer.Q(js);
        internal static string A(string js) => DServer.A(js);
    }
}
