using System;

namespace GaldaLia.Requests
{
    /// <summary>
    /// The string tool, endpoints, messages and the log-out under the names that the request files
    /// give them.
    /// </summary>
    internal class WoWonderTools
    {
        internal static string BinaryD(string text) => InitializeWoWonder.DServer.BinaryD(text);

        internal static string Q(string js) => InitializeWoWonder.DServer.Q(js);

        internal static string A(string js) => InitializeWoWonder.DServer.A(js);

        /// <summary>
        /// This and GetTranslationByName give back their argument unchanged, so messages appear
        /// exactly as callers pass them.
        /// </summary>
        internal static string GetExceptionText(string text) => text;

        /// <summary>
        /// Every type other than PostRequest gets the empty-value message.
        /// </summary>
        internal static string GetExceptionErrors(RequestErrorType type) =>
            type == RequestErrorType.PostRequest ? "The request can't be sent: the library is not set up" : "A required value is empty";

        internal static string GetTranslationByName(string text) => text;

        /// <summary>
        /// The id format depends on the host: Windows gives names like "Pacific Standard Time",
        /// Unix gives IANA ids like "America/Los_Angeles".
        /// </summary>
        internal static string GetTimeZone() => TimeZoneInfo.Local.Id;

        internal static string GetSendMessageApi() => InitializeWoWonder.Endpoint("send-message");

        internal static string GetSetChatTypingStatusApi() => InitializeWoWonder.Endpoint("set-chat-typing-status");

        internal static string GetAddProductApi() => InitializeWoWonder.Endpoint("add-product");

        internal static string GetApiV1() => InitializeWoWonder.Endpoint("v1");

        internal static string GetExceptionErrorInternetNotAvailable() => "No connection to the internet, or the library is not set up";

        /// <summary>
        /// The enum member name is only lowercased: a member Get_Posts gives "get_posts", and
        /// underscores stay as they are.
        /// </summary>
        internal static string GetEndpointUrl(Client.E_RequestApi api) => InitializeWoWonder.Endpoint(api.ToString().ToLowerInvariant());

        /// <summary>
        /// These are properties, so each read calls Endpoint again rather than keeping the value
        /// from the first call.
        /// </summary>
        internal static string GetEventByIdUrl => InitializeWoWonder.Endpoint("get-event-by-id");
        internal static string EventsUrl => InitializeWoWonder.Endpoint("events");
        internal static string FundingUrl => InitializeWoWonder.Endpoint("funding");

        /// <summary>
        /// WebsiteUrl should carry no trailing slash, or the result holds "//api/".
        /// </summary>
        internal static string GetMainApiDomain() => InitializeWoWonder.WebsiteUrl + "/api/";

        internal static string GetAppCurrentVersion() => "GaldaLia/" + typeof(WoWonderTools).Assembly.GetName().Version;

        internal static string GetApiLink(string name) => InitializeWoWonder.Endpoint(name);

        internal static void LogoutAfterDeleteUser() => Current.LogOut_User();
    }
}
