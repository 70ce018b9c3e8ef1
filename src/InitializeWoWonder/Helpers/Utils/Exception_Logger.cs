using System;

namespace InitializeWoWonder.Helpers.Utils
{
    internal static class Exception_Logger
    {
        /// <summary>
        /// Passes only the exception, with no class, method or line.
        /// </summary>
        internal static void Show_CatchEx(Exception exception) => GaldaLia.Requests.Methods.DisplayReportResultTrack(exception);
    }
}
