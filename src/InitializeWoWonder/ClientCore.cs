namespace InitializeWoWonder
{
    internal static class ClientCore
    {
        /// <summary>
        /// DisplayReportResultTrack takes the method name before the class name, so the order here
        /// swaps.
        /// </summary>
        internal static void DisplayError(System.Exception exception, string className, string methodName, int line) =>
            GaldaLia.Requests.Methods.DisplayReportResultTrack(exception, methodName, className, line);
    }
}
