using System;

namespace GaldaLia.Requests
{
    /// <summary>
    /// The error reporter under the name that the page requests of RequestsAsync.Page.CoverCreateRateBoost.cs use.
    /// </summary>
    internal static class ClientHelper
    {
        internal static void DisplayError(Exception exception, string className, string methodName, int line) =>
            Methods.DisplayReportResultTrack(exception, methodName, className, line);
    }
}
