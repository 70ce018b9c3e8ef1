/*
 * Sends call accept and close actions to the server's /aj/call endpoint and turns each reply into
 * a status code and payload pair. Both methods follow the same sequence: they stop when the
 * network check fails or FunString.Q(AppCore.DE.Js) yields an empty string, then post a form
 * holding an action type and the call id, then read the body. Status codes mean the same in both:
 * 200 with an empty string for success, 400 with a deserialized ErrorObject for a rejected reply,
 * and 404 with a message for an empty body or any thrown exception.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using InitializeWoWonder;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GaldaLia.Classes.Global;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Call
        {
            #region "AgoraNewMethod"

            /// <summary>
            /// Answers the call identified by callId by posting type accept; callId is forwarded
            /// without any check of its own.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> AnswerCallAgoraAsync(string callId)
            {
                try
                {
                    // Throwing instead of returning sends the failure through the catch block
                    // below, so it is reported and comes back as 404 like every other local
                    // failure.
                    if (!Methods.Network.IsConnected)
                    {
                        throw new Exception(FunString.BinaryD(Resources.Strings.InternetIsDead));
                    }

                    if (string.IsNullOrEmpty(FunString.Q(AppCore.DE.Js)))
                    {
                        throw new Exception(FunString.BinaryD(Resources.Strings.ErrorApiKeyNotFound));
                    }

                    var formUrlEncodedContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("server_key", FunString.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("access_token", "type"),
                        new KeyValuePair<string, string>("type", "accept"),
                        new KeyValuePair<string, string>("id", callId),
                    });

                    // The session token travels in the hash query parameter, while the action type
                    // and call id travel in the form body.
                    var response = await HttpClientHelper.Client.PostAsync(Current.ServerUrl + "/aj/call?hash=" + Current.AccessToken, formUrlEncodedContent).ConfigureAwait(false);
                    var respond = await response.Content.ReadAsStringAsync();
                    // An empty body cannot be parsed as JSON, so it is answered with 404 here
                    // before JObject.Parse would throw.
                    if (string.IsNullOrEmpty(respond))
                    {
                        return (404, Resources.Strings.ErrorNoRespondServer + response?.ToString());
                    }

                    // A missing error field becomes an empty string, so absent and empty errors
                    // reach the same case below. A body that is not JSON makes Parse throw and
                    // ends in the catch with 404.
                    var error = JObject.Parse(respond)["error"]?.ToString() ?? "";
                    switch (error)
                    {
                        // An unavailable error is reported as success, the same as a clean reply.
                        // The empty-error case also needs api_status 200: an empty error with
                        // api_status 400 falls through to default and returns 400.
                        case "unavailable":
                        case "" when JObject.Parse(respond)["api_status"]?.ToString() == "200":
                            {
                                return (200, "");
                            }
                        default:
                            {
                                // Any other error text is deserialized as ErrorObject and handed
                                // back with 400, so the caller receives the server's error
                                // details.
                                var dataSearchObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                                return (400, dataSearchObject);
                            }
                    }
                }
                catch (Exception e)
                {
                    // Failures from the network check, the key check, the post and JSON parsing
                    // all land here and become a 404 tuple carrying the exception message.
                    Methods.DisplayReportResultTrack(e);
                    return (404, Resources.Strings.ErrorMessage + e.Message);
                }
            }

            /// <summary>
            /// Closes the call by posting type close. Unlike the answer method, success here
            /// depends only on api_status being 200, and any error field in the reply is ignored.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> CloseCallAgoraAsync(string callId)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                    {
                        throw new Exception(FunString.BinaryD(Resources.Strings.InternetIsDead));
                    }

                    if (string.IsNullOrEmpty(FunString.Q(AppCore.DE.Js)))
                    {
                        throw new Exception(FunString.BinaryD(Resources.Strings.ErrorApiKeyNotFound));
                    }

                    var formUrlEncodedContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("server_key", FunString.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("access_token", "type"),
                        new KeyValuePair<string, string>("type", "close"),
                        new KeyValuePair<string, string>("id", callId),
                    });

                    var response = await HttpClientHelper.Client.PostAsync(Current.ServerUrl + "/aj/call?hash=" + Current.AccessToken, formUrlEncodedContent).ConfigureAwait(false);
                    var respond = await response.Content.ReadAsStringAsync();
                    if (string.IsNullOrEmpty(respond))
                    {
                        return (404, Resources.Strings.ErrorNoRespondServer + response?.ToString());
                    }

                    // A missing api_status becomes an empty string and therefore lands in default,
                    // returning 400.
                    var apiStatus = JObject.Parse(respond)["api_status"]?.ToString() ?? "";
                    switch (apiStatus)
                    {
                        case "200":
                            {
                                return (200, "");
                            }
                        default:
                            {
                                var dataSearchObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                                return (400, dataSearchObject);
                            }
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, Resources.Strings.ErrorMessage + e.Message);
                }
            }

            #endregion

        }
    }
}
