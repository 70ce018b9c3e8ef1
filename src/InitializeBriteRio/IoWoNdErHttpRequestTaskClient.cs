using GaldaLia.Requests;

namespace InitializeBriteRio
{
    internal static class IoWoNdErHttpRequestTaskClient
    {
        internal static bool CheckConnectivity() => Methods.Network.IsConnected;
    }
}
