using System;

namespace GaldaLia.Requests
{
    /// <summary>
    /// The error reporter under the name that the group and group chat requests use.
    /// </summary>
    internal static class AppSettings
    {
        internal static void TrackException(Exception exception, string className, string methodName) =>
            Methods.DisplayReportResultTrack(exception, methodName, className);
    }
}
