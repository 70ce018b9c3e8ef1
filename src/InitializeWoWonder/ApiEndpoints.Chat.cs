using static GaldaLia.InitializeWoWonder;

namespace InitializeWoWonder
{
    /// <summary>The chat endpoints (this file's name differs from ApiEndPoints.cs only beyond its case).</summary>
    internal static class ApiEndpoints
    {
        internal static string FunctionChangeChatColor => Endpoint("change-chat-color");
        internal static string FunctionGetChatUsersNew => Endpoint("get-chat-users-new");
        internal static string FunctionDeleteMessages => Endpoint("delete-messages");
        internal static string FunctionFetchUserMessages => Endpoint("fetch-user-messages");
        internal static string FunctionDeleteConversation => Endpoint("delete-conversation");
    }
}
