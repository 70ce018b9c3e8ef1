using static GaldaLia.InitializeWoWonder;

namespace InitializeWoWonder
{
    internal static class FlagsApiUrl
    {
        /// <summary>
        /// Built on read, so these follow the current WebsiteUrl.
        /// </summary>
        internal static string DownloadInfoApi => Endpoint("download-info");
        internal static string GetInvitationUrlApi => Endpoint("get-invitation");
        internal static string MyActivitiesApi => Endpoint("my-activities");
    }
}
