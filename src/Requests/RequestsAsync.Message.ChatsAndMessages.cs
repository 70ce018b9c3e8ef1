/*
 * Wraps five chat calls to the server: changing a conversation's colour, listing recent chats,
 * deleting one message, fetching a user's messages and deleting a conversation. Every method
 * follows the same path. It checks the network and WoWonderTools.Q(AppCore.DE.Js), builds a
 * form-encoded body with a server_key, POSTs it to an ApiEndpoints URL with Current.AccessToken
 * appended, and turns the reply into a (status, object) tuple. Status 200 carries a parsed
 * MessageObject or a helper's result, 400 carries an ErrorObject, and 404 carries a text message
 * for any exception. No state is kept between calls, but all of them share
 * HttpClientHelper.Client.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using InitializeWoWonder;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Message
        {
            //#################### Change Chat Color ####################

            public static async Task<(int apiStatus, object respond)> ChangeChatColorAsync(string userId, string color)
            {
                // Every failure ends up in the catch below, including the two precondition throws
                // and JSON parse errors. Callers therefore get the 404 tuple instead of an
                // exception.
                try
                {
                    // Checked first so that no request is built while offline. The text of the
                    // thrown message comes from WoWonderTools.BinaryD and ends up in the 404
                    // result.
                    if (!Methods.Network.IsConnected)
                        throw new Exception(WoWonderTools.BinaryD("ENCODED_CONNECTION_ERROR"));
                    // A null or empty result from WoWonderTools.Q stops the call before the form
                    // is built. The same AppCore.DE.Js value also feeds the server_key field
                    // below.
                    if (string.IsNullOrEmpty(WoWonderTools.Q(AppCore.DE.Js)))
                        throw new Exception(WoWonderTools.BinaryD("ENCODED_APP_SERVICES_ERROR"));

                    // A form post sends only field names and URL-encoded values, so the order of
                    // entries here has no meaning beyond the body text.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("server_key", WoWonderTools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("user_id", userId),
                        new KeyValuePair<string, string>("color", color),
                    });

                    // The POST is passed as a lambda, not a started task, so
                    // HttpClientHelper.ExecuteWithRetryAsync (given the argument 4) controls when
                    // the request is issued. The access token is appended to the endpoint string
                    // rather than sent in the body.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(ApiEndpoints.FunctionChangeChatColor + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    // Success needs both a parsed object and Status 200. A reply with any other
                    // status, or one that parses to null, falls through to the error branch.
                    var data = JsonConvert.DeserializeObject<MessageObject>(respond);
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }
                    else
                    {
                        // The same reply text is parsed a second time, as ErrorObject. Its content
                        // is not checked, so whatever the server sent becomes the 400 payload.
                        var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                        return (400, error);
                    }
                }
                catch (Exception e)
                {
                    // The exception is reported through Methods.DisplayReportResultTrack before it
                    // is folded into a plain string: "Can't connect to server " followed by
                    // e.Message.
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Can't connect to server " + e.Message);
                }
            }
            //#################### Get Chat Users  ####################

            /// <summary> get recent chats (users, pages, groups)
            /// <param name="dataType"> Standard variable chat List </param>
            /// <param name="userType"> The user's list is divided into three parts [ All , Following , Followers ] </param>
            /// <param name="userOffset"> Standard variable chat List </param>
            /// <param name="userLimit"> Standard variable chat List </param>
            /// <param name="groupOffset"> Standard variable chat List </param>
            /// <param name="groupLimit"> Standard variable chat List </param>
            /// <param name="pageOffset"> Standard variable chat List </param>
            /// <param name="pageLimit"> Standard variable chat List </param>
            /// ( dataType = all , users , pages , groups )
            /// </summary>
            public static async Task<(int apiStatus, object respond)> GetChatAsync(string dataType = "all,users,pages,groups", string userType = "", string userOffset = "0", string userLimit = "20", string groupOffset = "0",string groupLimit = "20", string pageOffset = "0", string pageLimit = "20")
            {
                // Declared outside the try, but assigned and used only inside it.
                FormUrlEncodedContent formContent;
                HttpResponseMessage response;
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(WoWonderTools.BinaryD("ENCODED_CONNECTION_ERROR"));
                    if (string.IsNullOrEmpty(WoWonderTools.Q(AppCore.DE.Js)))
                        throw new Exception(WoWonderTools.BinaryD("ENCODED_APP_SERVICES_ERROR"));

                    // All paging values travel as strings. With the defaults the body asks for
                    // offset 0 and limit 20 for users, groups and pages, type
                    // "all,users,pages,groups", and an empty user_type.
                    formContent = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("server_key", WoWonderTools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("user_offset", userOffset),
                        new KeyValuePair<string, string>("user_limit", userLimit),
                        new KeyValuePair<string, string>("group_offset", groupOffset),
                        new KeyValuePair<string, string>("group_limit", groupLimit),
                        new KeyValuePair<string, string>("page_offset", pageOffset),
                        new KeyValuePair<string, string>("page_limit", pageLimit),
                        new KeyValuePair<string, string>("type", dataType),
                        new KeyValuePair<string, string>("user_type", userType)
                    });

                    // Same POST pattern as the colour change, sent to
                    // ApiEndpoints.FunctionGetChatUsersNew.
                    response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client
                                    .PostAsync(ApiEndpoints.FunctionGetChatUsersNew + Current.AccessToken, formContent), 4);
                    // Parsing is handed to HttpClientHelper.ReadLastChatAsync, and its tuple is
                    // returned unchanged, so that helper decides the status for this call.
                    // Task.Run unwraps the helper's task, and any exception it throws still
                    // reaches the catch below.
                    return await Task.Run(() => HttpClientHelper.ReadLastChatAsync(response));

                }
                catch (Exception e)
                {
                    // Same reporting and 404 fallback as in ChangeChatColorAsync.
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Can't connect to server " + e.Message);
                }
            }
            //#################### Delete Messages ####################

            public static async Task<(int apiStatus, object respond)> DeleteMessageAsync(string p0)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(WoWonderTools.BinaryD("ENCODED_CONNECTION_ERROR"));
                    if (string.IsNullOrEmpty(WoWonderTools.Q(AppCore.DE.Js)))
                        throw new Exception(WoWonderTools.BinaryD("ENCODED_APP_SERVICES_ERROR"));

                    // p0 is sent as the id field. It is the only value sent besides server_key.
                    var formContent = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("id", p0),
                        new KeyValuePair<string, string>("server_key", WoWonderTools.A(AppCore.DE.Js)),
                    });

                    // POSTs to ApiEndpoints.FunctionDeleteMessages through the same retry helper
                    // and argument as the other calls.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(ApiEndpoints.FunctionDeleteMessages + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();
                    var data = JsonConvert.DeserializeObject<MessageObject>(respond);
                    // One-line form of the check in ChangeChatColorAsync: a parsed object with
                    // Status 200 returns the MessageObject, and anything else falls through to
                    // ErrorObject.
                    if (data != null && data.Status == 200)  return (200, data);
                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);

                }
                catch (Exception e)
                {
                    // Reported and folded into the 404 string like the other methods.
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Can't connect to server " + e.Message);
                }
            }
            //#################### Fetch User Messages ####################
            /// <summary> Get Chat Messages ( fetch The older one , fetch the latest with a non-null firstId, fetch anyway ) </summary>
            /// <param name="p0"> recipient_id </param>
            /// <param name="beforeMessageId"> "0" no set value (Default) </param>
            /// <param name="afterMessageId"> "0" no set value (Default) </param>
            /// <param name="limit"> Standard variable chat List </param>
            /// <param name="messageId"> "" no set value (Default) </param>
            /// Fetch The older one ( set message_id = 0 and before_message_id != 0
            /// Fetch the latest with a non-null firstId ( set message_id != 0 and after_message_id = 0 )
            /// Fetch anyway ( set message_id = 0 , before_message_id = 0 , after_message_id = 0 )
            public static async Task<(int apiStatus, object respond)> FetchUserMessagesAsync(string p0, string beforeMessageId = "0", string afterMessageId = "0", string limit = "50", string messageId = "")
            {
                FormUrlEncodedContent formContent;
                HttpResponseMessage response;
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(WoWonderTools.BinaryD("ENCODED_CONNECTION_ERROR"));
                    if (string.IsNullOrEmpty(WoWonderTools.Q(AppCore.DE.Js)))
                        throw new Exception(WoWonderTools.BinaryD("ENCODED_APP_SERVICES_ERROR"));
                     
                    // With all defaults the body carries before_message_id "0", after_message_id
                    // "0", limit "50" and an empty message_id. To page back to older messages,
                    // pass a non-zero beforeMessageId such as "120" and leave messageId at its
                    // default.
                    formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("server_key", WoWonderTools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("recipient_id", p0),
                        new KeyValuePair<string, string>("before_message_id", beforeMessageId),
                        new KeyValuePair<string, string>("after_message_id", afterMessageId),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("message_id", messageId),
                    });

                    // Sent to ApiEndpoints.FunctionFetchUserMessages.
                    response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(ApiEndpoints.FunctionFetchUserMessages + Current.AccessToken, formContent), 4);
                    // Parsing is handed to HttpClientHelper.ReadUserMessagesAsync, and its tuple
                    // is returned as-is. A failure inside that helper surfaces as the 404 result
                    // from the catch.
                    return await Task.Run(() => HttpClientHelper.ReadUserMessagesAsync(response));
                }
                catch (Exception e)
                {
                    // Same reporting and 404 fallback as the other calls.
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Can't connect to server " + e.Message);
                }
            }
            //#################### Delete Conversation ####################

            public static async Task<(int apiStatus, object respond)> DeleteConversationAsync(string userId)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(WoWonderTools.BinaryD("ENCODED_CONNECTION_ERROR"));
                    if (string.IsNullOrEmpty(WoWonderTools.Q(AppCore.DE.Js)))
                        throw new Exception(WoWonderTools.BinaryD("ENCODED_APP_SERVICES_ERROR"));

                    // The conversation is identified only by recipient_id, taken from userId. No
                    // paging or type fields are sent.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("server_key", WoWonderTools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("recipient_id", userId)
                    });

                    // Same POST pattern as the others, sent to
                    // ApiEndpoints.FunctionDeleteConversation.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(ApiEndpoints.FunctionDeleteConversation + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    // Reply handling repeats ChangeChatColorAsync: 200 with the MessageObject when
                    // Status is 200, otherwise 400 with whatever ErrorObject the same text parses
                    // to.
                    var data = JsonConvert.DeserializeObject<MessageObject>(respond);
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }
                    else
                    {
                        var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                        return (400, error);
                    }
                }
                catch (Exception e)
                {
                    // The report comes before the return, so even the precondition failures above
                    // are tracked.
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Can't connect to server " + e.Message);
                }
            }
        }
    }
}
