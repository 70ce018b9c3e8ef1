using System;
using AppCore;

namespace GaldaLia.Requests
{
    /// <summary>
    /// The set-up flag and the error reporter under the names that the group and group chat requests use.
    /// </summary>
    internal static class AppSettings
    {
        internal static bool TurnSecureProtocol => CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo;

        internal static void TrackException(Exception exception, string className, string methodName) =>
            Methods.DisplayReportResultTrack(exception, methodName, className);

        internal static class Api
        {
            internal static bool RequestAllowed => TurnSecureProtocol;
        }
    }
}
