using static GaldaLia.InitializeWoWonder;

namespace InitializeBriteRio
{
    internal static class WRecourses
    {
        /// <summary>
        /// Endpoint comes from the static import of InitializeWoWonder and is evaluated on every
        /// read.
        /// </summary>
        internal static string GetUrlGetProducts => Endpoint("get-products");
        internal static string GetUrlProduct => Endpoint("product");
        internal static string GetUrlJobs => Endpoint("jobs");
    }
}
