/*
 * Sends comment-reaction requests to a remote API: one method posts a reaction on a comment or a
 * reply, and the other fetches a page of reactions for a comment. Both first check network
 * connectivity and the loaded site settings, then build a URL-encoded form that includes the
 * access token. They post it through the shared HTTP client to a URL made of the domain, an API
 * path and the access token, then parse the JSON reply. Both return a tuple: 200 with the parsed
 * object, 400 with an error object, or 404 with the exception message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GaldaLia.Classes.Comments;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Posts;
using GaldaLia.Library;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Comment
        {
            /// <summary>
            /// The id in p0 is sent as comment_id for "reaction_comment" or as reply_id for
            /// "reaction_comment_reply"; any other type value sends the form with no id field at
            /// all.
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> ReactionCommentAsync(string p0, string reaction, string type = "reaction_comment")
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(API_Request.API_Not_Connected);

                    // Site settings without a language are treated as a connection failure, and
                    // the throw sends control to the catch block, which returns 404.
                    if (string.IsNullOrEmpty(ListUtils.SettingsSiteList?.Language))
                        throw new Exception(API_Request.API_Not_Connected_Text);

                    var post_data = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("server_key", Current.AccessToken), new KeyValuePair<string, string>("type", type), new KeyValuePair<string, string>("reaction", reaction) };
                    switch (type)
                    {
                        case "reaction_comment":
                            post_data.Add(new KeyValuePair<string, string>("comment_id", p0));
                            break;
                        case "reaction_comment_reply":
                            post_data.Add(new KeyValuePair<string, string>("reply_id", p0));
                            break;
                    }

                    var formContent = new FormUrlEncodedContent(post_data);

                    var response = await HttpClientHelper.Client.PostAsync(Methods.Path.Api_DomainName + Methods.Path.LikeCommentAPI + Current.AccessToken, formContent).ConfigureAwait(false);
                    var respond = await response.Content.ReadAsStringAsync();
                    // The status is compared as text, and a missing api_status key falls back to
                    // "400", so only an exact "200" counts as success; a numeric 200 in the JSON
                    // becomes "200" through ToString. A body that is not JSON makes Parse throw,
                    // which ends in the 404 branch.
                    var code = JObject.Parse(respond)["api_status"]?.ToString() ?? "400";
                    if (code == "200")
                    {
                        MessageObject data = JsonConvert.DeserializeObject<MessageObject>(respond);
                        return (Api_status: 200, respond: data);
                    }

                    // On failure the same response body is read again, this time as an error
                    // object.
                    var message = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (Api_status: 400, respond: message);
                }
                catch (Exception e)
                {
                    // Every exception, including the two thrown deliberately above, is reported
                    // here and then returned as a 404 with its message.
                    Methods.DisplayReportResultTrack(e);
                    return (Api_status: 404, respond: e.Message);
                }
            }
            /// <summary>
            /// The offset is only used when typeReaction is one of the six names below. With the
            /// default empty typeReaction, no offset key is sent, so the request asks for the first
            /// page of up to limit items.
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> GetCommentReactionsAsync(string commentId, string type = "comment", string limit = "30", string typeReaction = "", string offset = "", string fetch = "1,2,3,4,5,6")
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(API_Request.API_Not_Connected);

                    if (string.IsNullOrEmpty(ListUtils.SettingsSiteList?.Language))
                        throw new Exception(API_Request.API_Not_Connected_Text);

                    var post_data = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("server_key", Current.AccessToken),
                        new KeyValuePair<string, string>("type", type),
                        new KeyValuePair<string, string>("comment_id", commentId),
                        new KeyValuePair<string, string>("fetch", fetch),
                        new KeyValuePair<string, string>("limit", limit),
                    };

                    // Each reaction name has its own paging key; for example, typeReaction "love"
                    // with offset "57" adds after_love_id=57, while a blank offset adds nothing.
                    switch (typeReaction)
                    {
                        case "all":
                            if (!string.IsNullOrWhiteSpace(offset))
                                post_data.Add(new KeyValuePair<string, string>("after_like_id", offset));
                            break;
                        case "love":
                            if (!string.IsNullOrWhiteSpace(offset))
                                post_data.Add(new KeyValuePair<string, string>("after_love_id", offset));
                            break;
                        case "haha":
                            if (!string.IsNullOrWhiteSpace(offset))
                                post_data.Add(new KeyValuePair<string, string>("after_haha_id", offset));
                            break;
                        case "wow":
                            if (!string.IsNullOrWhiteSpace(offset))
                                post_data.Add(new KeyValuePair<string, string>("after_wow_id", offset));
                            break;
                        case "sad":
                            if (!string.IsNullOrWhiteSpace(offset))
                                post_data.Add(new KeyValuePair<string, string>("after_sad_id", offset));
                            break;
                        case "angry":
                            if (!string.IsNullOrWhiteSpace(offset))
                                post_data.Add(new KeyValuePair<string, string>("after_angry_id", offset));
                            break;
                    }

                    var formContent = new FormUrlEncodedContent(post_data);
                    var response = await HttpClientHelper.Client.PostAsync(Methods.Path.Api_DomainName + Methods.Path.GetPostReactionsAPI + Current.AccessToken, formContent).ConfigureAwait(false);
                    var respond = await response.Content.ReadAsStringAsync();

                    // Success is decided by the Status field of the deserialized object, not the
                    // raw JSON; an empty or null body leaves obj null and falls through to the
                    // error path.
                    var obj = JsonConvert.DeserializeObject<PostReactionsObject>(respond);
                    if (obj != null && obj.Status == 200)
                    {
                        // Connectivity is checked again after a successful reply; if it has
                        // dropped, the throw turns this result into a 404 with the not-connected
                        // message.
                        if (!Methods.Network.IsConnected)
                            throw new Exception(API_Request.API_Not_Connected);

                        return (Api_status: 200, respond: obj);
                    }

                    var message = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (Api_status: 400, respond: message);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (Api_status: 404, respond: e.Message);
                }
            }
        }
    }
}
