using AppCore;

namespace InitializeBriteRio
{
    internal static class BriteRioTools
    {
        /// <summary>The site data, which holds the user's session.</summary>
        internal static DE GetUserDetails() => GaldaLia.InitializeWoWonder.DServer;
    }
}
