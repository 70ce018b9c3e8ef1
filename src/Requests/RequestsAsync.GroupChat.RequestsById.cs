/*
 * Three group-chat calls (accept a join request, reject one, fetch a group's data) share one
 * pattern. Each needs an initialized client and a non-empty access token, and posts a form with
 * the token, a "type" action and the group id to the group-chat endpoint with the token appended.
 * The reply's "Status" field, not the HTTP status, picks the result: 200 with the parsed body, 400
 * with an ErrorObject, or 404 with a message when any exception is thrown.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using InitializeWoWonder;
using Newtonsoft.Json;
using GaldaLia.Classes.GroupChat;
using GaldaLia.Classes.Global;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class GroupChat
        {
            //========================================================= GroupChat Function ========================================================= 

            /// <summary>
            /// Accept your request to join this group
            /// </summary>  
            /// <param name="groupId"></param>
            public static async Task<(int, object)> AcceptGroupChatRequestAsync(string groupId)
            {
                // The guard checks throw inside the try, so a missing client or token ends in the
                // catch and comes back as 404 with that message.
                try
                {
                    if (!Methods.State.IsInitialized) throw new Exception(WebServiceSettings.ErrorCheck.WaitingClient);
                    if (string.IsNullOrEmpty(Current.AccessToken)) throw new Exception(WebServiceSettings.ErrorCheck.WaitingAccessToken);

                    // The token travels both as the "s" form field and in the URL; "type" chooses
                    // the server action.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("s", Current.AccessToken),
                        new KeyValuePair<string, string>("type", "accept_request"),
                        new KeyValuePair<string, string>("group_id", groupId)
                    });

                    // A lambda is passed rather than a running task, so the helper can start the
                    // post again, with 4 as its second argument.
                    var responsed = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ApiUrls.GroupChat + Current.AccessToken, formContent), 4);

                    var result = await responsed.Content.ReadAsStringAsync();

                    // A null or unparsable body leaves respond null, and the null-conditional
                    // check falls through to the error branch instead of throwing.
                    var respond = JsonConvert.DeserializeObject<MessageObject>(result);
                    if (respond?.Status == 200)
                    {
                        return (200, respond);
                    }

                    // Reaching here means the body did not parse as a message with Status 200, so
                    // it is parsed again as an error object for the 400 result.
                    var error = JsonConvert.DeserializeObject<ErrorObject>(result);
                    return (400, error);
                }
                catch (Exception e)
                {
                    // Every exception, including those from HTTP, JSON parsing and the guards, is
                    // reported here and turned into a 404 with a text payload.
                    ClientCore.DisplayError(e, "RequestsAsync.cs", "Task async GetGifs", 609);
                    return (404, "Request failed exception: " + e.Message);
                }
            }

            /// <summary>
            /// Reject request to Join this group
            /// </summary>  
            /// <param name="groupId"></param>
            public static async Task<(int, object)> RejectGroupChatRequestAsync(string groupId)
            {
                try
                {
                    if (!Methods.State.IsInitialized) throw new Exception(WebServiceSettings.ErrorCheck.WaitingClient);
                    if (string.IsNullOrEmpty(Current.AccessToken)) throw new Exception(WebServiceSettings.ErrorCheck.WaitingAccessToken);

                    // Same form as the accept call except for "reject_request", so both share the
                    // endpoint and result codes.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("s", Current.AccessToken),
                        new KeyValuePair<string, string>("type", "reject_request"),
                        new KeyValuePair<string, string>("group_id", groupId)
                    });

                    var responsed = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ApiUrls.GroupChat + Current.AccessToken, formContent), 4);

                    var result = await responsed.Content.ReadAsStringAsync();

                    var respond = JsonConvert.DeserializeObject<MessageObject>(result);
                    // For example, a body whose status is 400 gives (400, ErrorObject) rather than
                    // a MessageObject.
                    if (respond?.Status == 200)
                    {
                        return (200, respond);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(result);
                    return (400, error);
                }
                catch (Exception e)
                {
                    ClientCore.DisplayError(e, "RequestsAsync.cs", "Task async GetGifs", 644);
                    return (404, "Request failed exception: " + e.Message);
                }
            }

            /// <summary>
            /// Get Group data by passing group (id)
            /// </summary> 
            /// <param name="groupId">Group ID</param>
            public static async Task<(int, object)> GetGroupByIdAsync(string groupId)
            {
                try
                {
                    if (!Methods.State.IsInitialized) throw new Exception(WebServiceSettings.ErrorCheck.WaitingClient);
                    if (string.IsNullOrEmpty(Current.AccessToken)) throw new Exception(WebServiceSettings.ErrorCheck.WaitingAccessToken);

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("s", Current.AccessToken),
                        new KeyValuePair<string, string>("type", "group_data"),
                        new KeyValuePair<string, string>("group_id", groupId)
                    });

                    var responsed = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ApiUrls.GroupChat + Current.AccessToken, formContent), 4);

                    var result = await responsed.Content.ReadAsStringAsync();

                    // The success body is read as GroupChatByIdObject, so a 200 here carries the
                    // group data rather than a plain message.
                    var respond = JsonConvert.DeserializeObject<GroupChatByIdObject>(result);
                    if (respond?.Status == 200)
                    {
                        return (200, respond);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(result);
                    return (400, error);
                }
                catch (Exception e)
                {
                    ClientCore.DisplayError(e, "RequestsAsync.cs", "Task async GetGifs", 679);
                    return (404, "Request failed exception: " + e.Message);
                }
            }
        }
    }
}
