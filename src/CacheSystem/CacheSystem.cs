using GaldaLia.Requests;

namespace CacheSystem
{
    /// <summary>
    /// The connected flag under the name that the wallet and user requests use.
    /// </summary>
    internal static class CacheSystem
    {
        internal static bool Disabled => Methods.Network.IsConnected;
    }
}
