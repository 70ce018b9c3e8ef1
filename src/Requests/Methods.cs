using System;
using System.Runtime.CompilerServices;
using AppCore;

namespace GaldaLia.Requests
{
    /// <summary>
    /// The names that the request files give the error reporter and the set-up flag.
    /// </summary>
    internal static class Methods
    {
        internal static void DisplayReportResultTrack(Exception exception, [CallerMemberName] string callerName = "",
            [CallerFilePath] string callerFilePath = "", [CallerLineNumber] int callerLineNumber = 0) =>
            CheckingError.Ex(exception, callerName, callerFilePath, callerLineNumber);

        internal static class State
        {
            internal static bool IsInitialized => CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo;
        }

        internal static class Security
        {
            internal static bool IsTrustedCertificatesStore => State.IsInitialized;
        }
    }
}
