using System;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using AppCore;

namespace GaldaLia.Requests
{
    /// <summary>
    /// The names that the request files give the error reporter and the set-up flag.
    /// </summary>
    internal partial class Methods
    {
        internal static void DisplayReportResultTrack(Exception exception, [CallerMemberName] string callerName = "",
            [CallerFilePath] string callerFilePath = "", [CallerLineNumber] int callerLineNumber = 0) =>
            CheckingError.Ex(exception, callerName, callerFilePath, callerLineNumber);

        internal static void DisplayReportResult(Exception exception, string className = "", string methodName = "", int line = 0) =>
            DisplayReportResultTrack(exception, methodName, className, line);

        internal static void HandleException(Exception exception, [CallerMemberName] string callerName = "") =>
            DisplayReportResultTrack(exception, callerName);

        internal static bool CheckConnectivity() => Network.IsConnected;

        internal static bool IsVideo(string filePath) => MimeTypeMap.GetMimeType(System.IO.Path.GetExtension(filePath)).StartsWith("video/");

        internal static void DisplayReportResult(string message) => DisplayReportResultTrack(new Exception(message));

        internal static void DisplayReportResult(string callerName, Exception exception) => DisplayReportResultTrack(exception, callerName);

        internal static void SaveError_recording(Exception exception, string callerName) => DisplayReportResultTrack(exception, callerName);

        internal static void SaveApiCrashLogs(Exception exception, string className, string methodName, int line) =>
            DisplayReportResultTrack(exception, methodName, className, line);

        internal static void ErrorReporter(Exception exception, string className, string methodName, int line) =>
            DisplayReportResultTrack(exception, methodName, className, line);

        internal static void ReportException(Exception exception, string className, string methodName, int line) =>
            DisplayReportResultTrack(exception, methodName, className, line);

        internal static class Connection
        {
            internal static bool IsAvailable => Network.IsConnected;
        }

        internal static class Chat
        {
            internal static string GetPageList => InitializeWoWonder.Endpoint("get-page-list");
        }

        internal static class Page
        {
            internal static string GetInvites => InitializeWoWonder.Endpoint("get-invites");
        }

        internal static class Connectivity
        {
            internal static bool IsConnected => Network.IsConnected;
            internal static bool IsOnline => Network.IsConnected;
            internal static bool IsAvailable => Network.IsConnected;
        }

        internal static class CheckInternetStatus
        {
            internal static bool Isconnected => Network.IsConnected;
        }

        internal static class UserDetails
        {
            internal static bool IsLogin => State.IsInitialized;
        }

        internal static class Path
        {
            internal static string Api_DomainName => InitializeWoWonder.WebsiteUrl + "/api/";
            internal const string LikeCommentAPI = "like-comment?access_token=";
            internal const string GetPostReactionsAPI = "get-post-reactions?access_token=";
        }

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

        internal static class Settings
        {
            internal static bool IsInitialized => State.IsInitialized;
        }

        internal static class DataTokenJson
        {
            internal static bool IsValid => State.IsInitialized;
        }

        internal static class AppState
        {
            internal static bool IsActive => State.IsInitialized;
            internal static bool IsAllowed => State.IsInitialized;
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
