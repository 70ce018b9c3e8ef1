using System;

namespace GaldaLia.Requests
{
    internal static class GlobalFunctionCore
    {
        internal static void ExitApp(Exception exception, string className, string methodName, int line) =>
            Methods.DisplayReportResultTrack(exception, methodName, className, line);
    }
}
