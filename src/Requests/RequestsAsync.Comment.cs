/*
 * Fetches comments or comment replies and sends likes for comments or replies through the server's
 * /aj/comments endpoint. Both methods follow the same path: check the network and
 * FunString.Q(AppCore.DE.Js), post a form whose type field decides which id key is attached, then
 * decode the reply. The type value is sent to the server and also chosen locally to name the id
 * field, so the single postId parameter can act as a post id, a comment id or a reply id. Results
 * use 200 with a decoded object, 400 with an ErrorObject, and 404 with an error message for any
 * exception.
 */
using InitializeWoWonder;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GaldaLia.Classes.Comments;
using GaldaLia.Classes.Global;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Comment
        {
            /// <summary>
            /// Loads comments for a post or replies for a comment, depending on type. limit and
            /// offset are passed through unchanged as strings, and offset defaults to an empty
            /// string that is still sent in the form.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> GetPostCommentsAsync(string postId, string limit, string offset = "", string type = "fetch_comments")
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                    {
                        throw new Exception(FunString.BinaryD(Resources.Strings.InternetIsDead));
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(FunString.Q(AppCore.DE.Js)))
                        {
                            throw new Exception(FunString.BinaryD(Resources.Strings.ErrorApiKeyNotFound));
                        }
                        else
                        {
                            var data = new List<KeyValuePair<string, string>>
                            {
                                new KeyValuePair<string, string>("server_key", FunString.A(AppCore.DE.Js)),
                                new KeyValuePair<string, string>("type", type),
                                new KeyValuePair<string, string>("limit", limit),
                                new KeyValuePair<string, string>("offset", offset),
                            };
                            // type sets the meaning of postId: fetch_comments sends it as post_id,
                            // fetch_comment_replies sends it as comment_id, and any other type
                            // sends no id, so the form carries only the key, type, limit and
                            // offset.
                            if (type == "fetch_comments")
                            {
                                data.Add(new KeyValuePair<string, string>("post_id", postId));
                            }
                            else if (type == "fetch_comment_replies")
                            {
                                data.Add(new KeyValuePair<string, string>("comment_id", postId));
                            }

                            var formContent = new FormUrlEncodedContent(data);
                            var response = await HttpClientHelper.Client.PostAsync(Current.ServerUrl + "/aj/comments?hash=" + Current.AccessToken, formContent).ConfigureAwait(false);

                            // No empty-body check is made here, unlike the call methods; the reply
                            // goes straight to deserialization.
                            var respond = await response.Content.ReadAsStringAsync();

                            // The body is first read as a CommentObject and accepted only when its
                            // Status is 200. A body that decodes but carries another status, for
                            // example 400, is decoded again as ErrorObject and returned with 400.
                            var dataSearchObject = JsonConvert.DeserializeObject<CommentObject>(respond);
                            if (dataSearchObject != null && dataSearchObject.Status == 200)
                            {
                                return (200, dataSearchObject);
                            }

                            var dataErrorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                            return (400, dataErrorObject);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Malformed JSON, network or key failures and post errors all end here as a
                    // 404 tuple with the exception message appended.
                    Methods.DisplayReportResultTrack(e);
                    return (404, Resources.Strings.ErrorMessage + e.Message);
                }
            }

            /// <summary>
            /// Sends a like request whose target is named by type; postId is sent as either a
            /// comment id or a reply id, and on success the caller receives a CodeObject.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> LikeUnLikeCommentAsync(string postId, string type)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                    {
                        throw new Exception(FunString.BinaryD(Resources.Strings.InternetIsDead));
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(FunString.Q(AppCore.DE.Js)))
                        {
                            throw new Exception(FunString.BinaryD(Resources.Strings.ErrorApiKeyNotFound));
                        }
                        else
                        {
                            var data = new List<KeyValuePair<string, string>>
                            {
                                new KeyValuePair<string, string>("server_key", FunString.A(AppCore.DE.Js)),
                                new KeyValuePair<string, string>("type", type),
                            };

                            // like_comment puts the id under comment_id and like_reply under
                            // reply_id; any other type leaves the form with only the key and the
                            // type.
                            if (type == "like_comment")
                            {
                                data.Add(new KeyValuePair<string, string>("comment_id", postId));
                            }
                            else if (type == "like_reply")
                            {
                                data.Add(new KeyValuePair<string, string>("reply_id", postId));
                            }

                            var formContent = new FormUrlEncodedContent(data);
                            var response = await HttpClientHelper.Client.PostAsync(Current.ServerUrl + "/aj/comments?hash=" + Current.AccessToken, formContent).ConfigureAwait(false);

                            var respond = await response.Content.ReadAsStringAsync();
                            // Success is judged from the raw api_status field, not from a decoded
                            // object. A missing field yields an empty string and so returns 400,
                            // while an empty or non-JSON body makes Parse throw and returns 404
                            // through the catch.
                            var apiStatus = JObject.Parse(respond)["api_status"]?.ToString() ?? "";

                            if (apiStatus == "200")
                            {
                                // On success the same body is decoded a second time, now as a
                                // CodeObject, and that object is what the caller receives.
                                var dataSearchObject = JsonConvert.DeserializeObject<CodeObject>(respond);
                                return (200, dataSearchObject);
                            }
                            else
                            {
                                var dataErrorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                                return (400, dataErrorObject);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Every exception raised above ends here, is passed to the report method, and
                    // comes back as 404 with the exception message.
                    Methods.DisplayReportResultTrack(e);
                    return (404, Resources.Strings.ErrorMessage + e.Message);
                }
            }
        }
    }
}
