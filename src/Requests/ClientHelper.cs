using System;

namespace GaldaLia.Requests
{
    /// <summary>
    /// The set-up flag and the error reporter under the names that the page requests of RequestsAsync.Page.CoverCreateRateBoost.cs use.
    /// </summary>
    internal static class ClientHelper
    {
        internal static void DisplayError(Exception exception, string className, string methodName, int line) =>
            Methods.DisplayReportResultTrack(exception, methodName, className, line);

        internal static class Config
        {
            internal static bool IsInitialized => Methods.State.IsInitialized;
        }
    }
}
