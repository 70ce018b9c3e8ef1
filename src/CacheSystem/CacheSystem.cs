using System.Net.NetworkInformation;

namespace CacheSystem
{
    /// <summary>
    /// The connected flag under the name that the wallet and user requests use.
    /// </summary>
    internal static class CacheSystem
    {
        internal static bool Disabled => NetworkInterface.GetIsNetworkAvailable();
    }
}
