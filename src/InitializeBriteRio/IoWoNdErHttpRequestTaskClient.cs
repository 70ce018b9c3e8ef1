using System.Net.NetworkInformation;

namespace InitializeBriteRio
{
    internal static class IoWoNdErHttpRequestTaskClient
    {
        internal static bool CheckConnectivity() => NetworkInterface.GetIsNetworkAvailable();
    }
}
