using System;

namespace GaldaLia.Requests
{
    internal static class CrashReport
    {
        /// <summary>
        /// Arguments arrive in the reporter's own order, method then class, so nothing is swapped.
        /// </summary>
        internal static void WriteText(Exception exception, string methodName, string className) =>
            Methods.DisplayReportResultTrack(exception, methodName, className);
    }
}
