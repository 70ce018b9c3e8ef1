namespace GaldaLia.Requests
{
    /// <summary>
    /// Labels of where an error came from, for the error reporter.
    /// </summary>
    internal static class ExceptionsController
    {
        internal const string Api = "Api";
        internal const string Call = "Call";
    }
}
