using System;
using AppCore;

namespace GaldaLia.Requests
{
    /// <summary>
    /// The error reporter under the name that the account settings requests use.
    /// </summary>
    internal static class PollyController
    {
        internal static void RetryPolicyNoInternet(Exception exception, string callerName, string className, int line) =>
            Methods.DisplayReportResultTrack(exception, callerName, className, line);
    }
}
