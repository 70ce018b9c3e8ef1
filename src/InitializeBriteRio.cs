using AppCore;

namespace GaldaLia
{
    /// <summary>
    /// The site data and the endpoints under the names that some request files give them.
    /// </summary>
    internal static class InitializeBriteRio
    {
        internal static DE Core => InitializeWoWonder.DServer;

        internal static class ApiUrls
        {
            internal static string BlockUserUrl => InitializeWoWonder.Endpoint("block-user");
            internal static string UpdateUserDataUrl => InitializeWoWonder.Endpoint("update-user-data");
        }
    }
}
