/*
 * Posts chat and message requests to five API endpoints as form-encoded POSTs through
 * HttpClientHelper. Every method follows the same sequence: a connectivity check, a token check,
 * building form pairs that include access_token, posting through the retry helper to an ApiUris
 * address with Current.AccessToken appended, and converting the reply. Each returns a (Code, Data)
 * tuple: 200 with a MessageObject, 400 with an ErrorObject, or 404 with a message string when
 * anything throws. The two list methods hand the response to HttpClientHelper.ReadLastChatAsync
 * instead of parsing it here. No method throws to its caller, since each body sits inside a
 * catch-all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Message;
using GaldaLia.Library;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Message
        {
            /// <summary>
            /// Posts the caller's option pairs plus chat_id and type to ApiUris.MuteChatsInfo. A
            /// null option makes the Select throw, which the catch turns into a 404 result.
            /// </summary>
            public static async Task<(int Code, object Data)> MuteChatsInfoAsync(string chatId, string type, Dictionary<string, string> option)
            {
                try
                {
                    // Both guard failures throw rather than return, so they reach the catch below
                    // and come back as code 404 with the BinaryD text appended to the fixed
                    // message.
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.Security.BinaryD(Constant.ErrorNetworkMessage));

                    // The request is not sent when Security.Q yields null or empty for
                    // AppCore.DE.Js.
                    if (string.IsNullOrEmpty(InitializeWoWonder.Security.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.Security.BinaryD(Constant.ErrorAccessTokenMessage));

                    // Copies the option entries into a list so the fixed fields can be appended
                    // after them. A key in option that matches access_token, chat_id or type is
                    // not replaced, and both pairs are sent in order.
                    var dataValue = option.Select(p => new KeyValuePair<string, string>(p.Key, p.Value)).ToList();

                    //Add Authorization Header  
                    dataValue.Add(new KeyValuePair<string, string>("access_token", InitializeWoWonder.Security.A(AppCore.DE.Js)));
                    dataValue.Add(new KeyValuePair<string, string>("chat_id", chatId));
                    dataValue.Add(new KeyValuePair<string, string>("type", type));

                    var formContent = new FormUrlEncodedContent(dataValue);
                    // The lambda lets the retry helper start a fresh PostAsync on each attempt,
                    // all reusing this one formContent, and the 4 is passed unchanged to
                    // ExecuteWithRetryAsync. The HTTP status of res is never checked; success is
                    // judged from the body alone.
                    var res = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ApiUris.MuteChatsInfo + Current.AccessToken, formContent), 4);
                    var respond = await res.Content.ReadAsStringAsync();

                    // Success is decided by the Status field inside the JSON body equalling 200,
                    // not by the transport status. A null deserialization result falls through to
                    // the error branch.
                    var messageObject = Newtonsoft.Json.JsonConvert.DeserializeObject<MessageObject>(respond);
                    if (messageObject != null && messageObject.Status == (int)HttpStatusCode.OK)
                    {
                        return (200, messageObject);
                    }

                    // Any body that is not a 200 message is reread as an ErrorObject and returned
                    // with code 400. Data can be null if that parse yields nothing, and a body
                    // that is not valid JSON throws and ends as a 404 instead.
                    var errorObject = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, errorObject);

                }
                catch (Exception e)
                {
                    // Reports the exception before returning, so every failure path is tracked,
                    // including the guards, network errors and JSON parse errors.
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Coudn't connect to the network. Please check your connection and try again." + e.Message);
                }
            }

            /// <summary>
            /// Posts only access_token to ApiUris.GetArchivedChats. The result tuple comes wholly
            /// from ReadLastChatAsync, except for the 404 from the catch.
            /// </summary>
            public static async Task<(int Code, object Data)> GetArchivedChatsAsync()
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.Security.BinaryD(Constant.ErrorNetworkMessage));

                    if (string.IsNullOrEmpty(InitializeWoWonder.Security.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.Security.BinaryD(Constant.ErrorAccessTokenMessage));

                    //Add Authorization Header  
                    var dataValue = new[]
                    {
                        new KeyValuePair<string, string>("access_token", InitializeWoWonder.Security.A(AppCore.DE.Js))
                    };

                    var formContent = new FormUrlEncodedContent(dataValue);

                    var res = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ApiUris.GetArchivedChats + Current.AccessToken, formContent), 4);
                    // Task.Run unwraps the task returned by ReadLastChatAsync, so the awaited
                    // value is that helper's tuple, and an exception it throws is caught below.
                    return await Task.Run(() => HttpClientHelper.ReadLastChatAsync(res));
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Coudn't connect to the network. Please check your connection and try again." + e.Message);
                }
            }

            /// <summary>
            /// Same flow as GetArchivedChatsAsync but against ApiUris.GetPinChats; the two differ
            /// only in the endpoint.
            /// </summary>
            public static async Task<(int Code, object Data)> GetPinChatsAsync()
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.Security.BinaryD(Constant.ErrorNetworkMessage));

                    if (string.IsNullOrEmpty(InitializeWoWonder.Security.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.Security.BinaryD(Constant.ErrorAccessTokenMessage));

                    //Add Authorization Header  
                    var dataValue = new[]
                    {
                        new KeyValuePair<string, string>("access_token", InitializeWoWonder.Security.A(AppCore.DE.Js))
                    };

                    var formContent = new FormUrlEncodedContent(dataValue);

                    var res = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ApiUris.GetPinChats + Current.AccessToken, formContent), 4);
                    return await Task.Run(() => HttpClientHelper.ReadLastChatAsync(res));
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Coudn't connect to the network. Please check your connection and try again." + e.Message);
                }
            }

            /// <summary>
            /// Sends message_id and reaction with the token to ApiUris.ReactMessageApi and parses
            /// the reply exactly as MuteChatsInfoAsync does.
            /// </summary>
            public static async Task<(int Code, object Data)> ReactMessageAsync(string id, string reaction)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.Security.BinaryD(Constant.ErrorNetworkMessage));

                    if (string.IsNullOrEmpty(InitializeWoWonder.Security.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.Security.BinaryD(Constant.ErrorAccessTokenMessage));

                    //Add Authorization Header  
                    var dataValue = new[]
                    {
                        new KeyValuePair<string, string>("access_token", InitializeWoWonder.Security.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("message_id", id),
                        new KeyValuePair<string, string>("reaction", reaction),
                    };

                    var formContent = new FormUrlEncodedContent(dataValue);
                    var res = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ApiUris.ReactMessageApi + Current.AccessToken, formContent), 4);
                    var respond = await res.Content.ReadAsStringAsync();
                    var messageObject = Newtonsoft.Json.JsonConvert.DeserializeObject<MessageObject>(respond);
                    if (messageObject != null && messageObject.Status == (int)HttpStatusCode.OK)
                    {
                        return (200, messageObject);
                    }

                    var errorObject = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, errorObject);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Coudn't connect to the network. Please check your connection and try again." + e.Message);
                }
            }

            /// <summary>
            /// Sends all four arguments as form fields, after access_token, to
            /// ApiUris.PinMessageApi. The strings are passed through unchecked, so any values the
            /// server expects for pin and type must come from the caller.
            /// </summary>
            public static async Task<(int Code, object Data)> PinMessageAsync(string messageId, string chatId, string pin, string type)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.Security.BinaryD(Constant.ErrorNetworkMessage));

                    if (string.IsNullOrEmpty(InitializeWoWonder.Security.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.Security.BinaryD(Constant.ErrorAccessTokenMessage));

                    //Add Authorization Header  
                    var dataValue = new[]
                    {
                        new KeyValuePair<string, string>("access_token", InitializeWoWonder.Security.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("message_id", messageId),
                        new KeyValuePair<string, string>("chat_id", chatId),
                        new KeyValuePair<string, string>("pin", pin),
                        new KeyValuePair<string, string>("type", type),
                    };

                    var formContent = new FormUrlEncodedContent(dataValue);
                    var res = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ApiUris.PinMessageApi + Current.AccessToken, formContent), 4);
                    var respond = await res.Content.ReadAsStringAsync();

                    var messageObject = Newtonsoft.Json.JsonConvert.DeserializeObject<MessageObject>(respond);
                    if (messageObject != null && messageObject.Status == (int)HttpStatusCode.OK)
                    {
                        return (200, messageObject);
                    }

                    var errorObject = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, errorObject);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    // The returned string joins the fixed text to e.Message, so callers get the
                    // exception text inside Data when Code is 404.
                    return (404, "Coudn't connect to the network. Please check your connection and try again." + e.Message);
                }
            }
        }
    }
}
