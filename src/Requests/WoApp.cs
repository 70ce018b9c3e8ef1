namespace GaldaLia.Requests
{
    internal static class WoApp
    {
        internal static void Write(System.Exception exception, string className, string methodName, int line) =>
            Methods.DisplayReportResultTrack(exception, methodName, className, line);
    }
}
