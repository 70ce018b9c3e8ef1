using System;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using AppCore;

namespace GaldaLia.Requests
{
    /// <summary>
    /// The names that the request files give the error reporter and the set-up flag.
    /// </summary>
    internal class Methods
    {
        internal static void DisplayReportResultTrack(Exception exception, [CallerMemberName] string callerName = "",
            [CallerFilePath] string callerFilePath = "", [CallerLineNumber] int callerLineNumber = 0) =>
            CheckingError.Ex(exception, callerName, callerFilePath, callerLineNumber);

        internal static void DisplayReportResult(Exception exception, string callerName = "", string callerFilePath = "", int callerLineNumber = 0) =>
            DisplayReportResultTrack(exception, callerName, callerFilePath, callerLineNumber);

        internal static class Network
        {
            internal static bool IsConnected => NetworkInterface.GetIsNetworkAvailable();
        }

        internal static class GlobalConstants
        {
            internal static bool DisplayWarningsMessages => State.IsInitialized;
        }

        internal static class TaskState
        {
            internal static bool IsRunning => State.IsInitialized;
        }

        internal static class AppState
        {
            internal static bool IsActive => State.IsInitialized;
        }

        internal static class AppStatus
        {
            internal static bool IsInitialized => State.IsInitialized;
        }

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
