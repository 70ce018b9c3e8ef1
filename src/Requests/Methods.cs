using System;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using AppCore;

namespace GaldaLia.Requests
{
    /// <summary>
    /// The error reporter, the set-up and connected flags, and endpoints that the request files read from Methods.
    /// </summary>
    internal partial class Methods
    {
        /// <summary>
        /// The caller attributes fill in name, file and line only when those arguments are left
        /// out. The wrappers below pass a class name into the file-path slot.
        /// </summary>
        internal static void DisplayReportResultTrack(Exception exception, [CallerMemberName] string callerName = "",
            [CallerFilePath] string callerFilePath = "", [CallerLineNumber] int callerLineNumber = 0) =>
            CheckingError.Ex(exception, callerName, callerFilePath, callerLineNumber);

        /// <summary>
        /// Reorders to method first, class second, to match the reporter's parameters.
        /// </summary>
        internal static void DisplayReportResult(Exception exception, string className = "", string methodName = "", int line = 0) =>
            DisplayReportResultTrack(exception, methodName, className, line);

        internal static void HandleException(Exception exception, [CallerMemberName] string callerName = "") =>
            DisplayReportResultTrack(exception, callerName);

        /// <summary>
        /// GetExtension keeps the leading dot, so "clip.mp4" gives ".mp4". Only a MIME type
        /// starting with "video/" counts as video.
        /// </summary>
        internal static bool IsVideo(string filePath) => MimeTypeMap.GetMimeType(System.IO.Path.GetExtension(filePath)).StartsWith("video/");

        /// <summary>
        /// CallerMemberName is filled in here, so the report names DisplayReportResult rather than
        /// the original caller. The new exception has no stack trace.
        /// </summary>
        internal static void DisplayReportResult(string message) => DisplayReportResultTrack(new Exception(message));

        internal static void DisplayReportResult(string callerName, Exception exception) => DisplayReportResultTrack(exception, callerName);

        internal static void SaveError_recording(Exception exception, string callerName) => DisplayReportResultTrack(exception, callerName);

        internal static void SaveApiCrashLogs(Exception exception, string className, string methodName, int line) =>
            DisplayReportResultTrack(exception, methodName, className, line);

        internal static void ErrorReporter(Exception exception, string className, string methodName, int line) =>
            DisplayReportResultTrack(exception, methodName, className, line);

        internal static void ReportException(Exception exception, string className, string methodName, int line) =>
            DisplayReportResultTrack(exception, methodName, className, line);

        internal static class Chat
        {
            internal static string GetPageList => InitializeWoWonder.Endpoint("get-page-list");
        }

        internal static class Page
        {
            internal static string GetInvites => InitializeWoWonder.Endpoint("get-invites");
        }

        internal static class Path
        {
            /// <summary>
            /// If WebsiteUrl ends in "/", the result has a doubled slash before "api/".
            /// </summary>
            internal static string Api_DomainName => InitializeWoWonder.WebsiteUrl + "/api/";
            /// <summary>
            /// These end in "access_token=", so the token is appended straight on with no further
            /// separator.
            /// </summary>
            internal const string LikeCommentAPI = "like-comment?access_token=";
            internal const string GetPostReactionsAPI = "get-post-reactions?access_token=";
        }

        internal static class Network
        {
            /// <summary>
            /// True when any network interface is up; this does not show that the site itself can
            /// be reached.
            /// </summary>
            internal static bool IsConnected => NetworkInterface.GetIsNetworkAvailable();
        }

        internal static class State
        {
            /// <summary>
            /// The requests check this before anything is sent; the value comes from CheckingError
            /// on every read.
            /// </summary>
            internal static bool IsInitialized => CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo;
        }
    }
}
