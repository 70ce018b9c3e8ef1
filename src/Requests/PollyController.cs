using System;
using AppCore;

namespace GaldaLia.Requests
{
    /// <summary>
    /// The set-up flag and the error reporter under the names that the account settings requests use.
    /// </summary>
    internal static class PollyController
    {
        internal static void RetryPolicyNoInternet(Exception exception, string callerName, string className, int line) =>
            Methods.DisplayReportResultTrack(exception, callerName, className, line);

        internal static class Settings
        {
            internal static bool IsSiteUrlAvailable => Methods.State.IsInitialized;
        }
    }
}
