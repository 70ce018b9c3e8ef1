using static GaldaLia.InitializeWoWonder;

namespace InitializeWoWonder
{
    internal static class Variables
    {
        /// <summary>
        /// Built on read, so both follow the current WebsiteUrl.
        /// </summary>
        internal static string OfferActions => Endpoint("offer-actions");
        internal static string GetNearbyShops => Endpoint("get-nearby-shops");
    }
}
