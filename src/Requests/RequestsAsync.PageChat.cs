/*
 * Wraps three page-chat calls that all POST form data to the same Chat.GetPageList URL, with the
 * access token appended to it, and use the type field to pick the action: get_list,
 * get_user_messages or get_user_message_by_id. Each call first requires the initialized state and
 * a non-empty token, and failing either throws inside the try, so it surfaces as the 404 tuple.
 * The list call parses the reply itself into a PageListObject or an ErrorObject, while both
 * message calls hand the raw response to HttpClientHelper.ReadPageMessagesAsync and return its
 * tuple.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.PageChat;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class PageChat
        {
            #region Function PageChat

            /// <summary>
            /// Unlike the message fetch, limit and offset have no defaults here and are sent
            /// verbatim as form values.
            /// </summary>
            public static async Task<(int respondCode, object respond)> GetPageChatListAsync(string limit, string offset)
            {
                try
                {
                    #region Check Exceptions 

                    if (!Methods.State.IsInitialized)
                        throw new Exception($"{InitializeWoWonder.WoWonderResourcesText.Please_login_first}");

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception($"{InitializeWoWonder.WoWonderResourcesText.Please_login_first}");

                    #endregion

                    var values = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("type", "get_list"),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    };
                    var formContent = new FormUrlEncodedContent(values);

                    var response = await HttpClientHelper.Client.PostAsync(Methods.Chat.GetPageList + Current.AccessToken, formContent);
                    var respond = await response.Content.ReadAsStringAsync();

                    // The Status field in the body, not the HTTP status code, decides success; a
                    // non-200 body is parsed again as an ErrorObject and returned under 400, and
                    // JSON that fails to parse throws into the catch and becomes 404.
                    var data = JsonConvert.DeserializeObject<PageListObject>(respond);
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
                    Console.WriteLine(e);
                    return (404, "Can't connect to server, try again later." + e.Message);
                }
            }

            #endregion

            #region Fetch Messages
            
            /// <summary>
            /// A call that passes only pageId and recipientId sends "0" for both message-id cursors
            /// and a limit of 35.
            /// </summary>
            public static async Task<(int respondCode, object respond)> FetchPageChatMessagesAsync(string pageId, string recipientId, string beforeMessageId = "0", string afterMessageId = "0", string limit = "35")
            {
                try
                {
                    #region Check Exceptions 

                    if (!Methods.State.IsInitialized)
                        throw new Exception($"{InitializeWoWonder.WoWonderResourcesText.Please_login_first}");

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception($"{InitializeWoWonder.WoWonderResourcesText.Please_login_first}");

                    #endregion

                    // Both page_id and recipient_id are sent here, unlike the by-id fetch, which
                    // puts the page id under recipient_id.
                    var values = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("type", "get_user_messages"),
                        new KeyValuePair<string, string>("recipient_id", recipientId),
                        new KeyValuePair<string, string>("page_id", pageId),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("before_message_id", beforeMessageId),
                        new KeyValuePair<string, string>("after_message_id", afterMessageId)
                    };

                    var formContent = new FormUrlEncodedContent(values);
                    var response = await HttpClientHelper.Client.PostAsync(Methods.Chat.GetPageList + Current.AccessToken, formContent);
                    // Parsing is left to ReadPageMessagesAsync, and Task.Run unwraps its inner
                    // task so that its tuple is returned unchanged; an exception it throws is
                    // rethrown by this await and caught below as 404.
                    return await Task.Run(() => HttpClientHelper.ReadPageMessagesAsync(response));
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    return (404, $"Can't connect to server, try again later." + e.Message);
                }
            }
            #endregion

            #region Fetch Messages By Id
            public static async Task<(int respondCode, object respond)> FetchMessagesByIdAsync(string pageId, string messageId)
            {
                try
                {
                    #region Check Exceptions 

                    if (!Methods.State.IsInitialized)
                        throw new Exception($"{InitializeWoWonder.WoWonderResourcesText.Please_login_first}");

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception($"{InitializeWoWonder.WoWonderResourcesText.Please_login_first}");

                    #endregion

                    // The page id goes under recipient_id, and no page_id, limit or cursor fields
                    // are included.
                    var values = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("type", "get_user_message_by_id"),
                        new KeyValuePair<string, string>("recipient_id", pageId),
                        new KeyValuePair<string, string>("id", messageId)
                    };

                    var formContent = new FormUrlEncodedContent(values);
                    var response = await HttpClientHelper.Client.PostAsync(Methods.Chat.GetPageList + Current.AccessToken, formContent);
                    // Uses the same reader as FetchPageChatMessagesAsync, so a single-message
                    // reply gets the same result handling as a batch of messages.
                    return await Task.Run(() => HttpClientHelper.ReadPageMessagesAsync(response)); 
                }
                catch (Exception e)
                {
                    // The exception message is appended directly to the fixed text, with no
                    // separator between them.
                    Console.WriteLine(e);
                    return (404, $"Can't connect to server, try again later." + e.Message);
                }
            }
            #endregion
        }
    }
}
