/*
 * Sends actions on article comments to the blog comments endpoint as URL-encoded POST forms:
 * deleting, reacting or replying, liking and disliking. Every method follows the same order. It
 * checks the network flag, checks that Current.AccessToken is set, builds the form, posts it
 * through HttpClientHelper.ExecuteWithRetryAsync, then reads the body as a string and decides the
 * outcome from its status field. The shared access token is sent both as the user_id form value
 * and as a suffix on the request URL. Each call returns a tuple: 200 with the parsed model, 400
 * with an ErrorObject, or 404 with an error string when anything throws.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GaldaLia.Classes.Articles;
using GaldaLia.Classes.Global;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        #region Article

        public static partial class Article
        {
            /// <summary>
            /// Delete comment
            /// </summary>
            /// <param name="articleId"></param>
            /// <param name="commentId"></param>
            /// <param name="type"> delete or edit </param>
            /// <returns></returns>
            public static async Task<(int apiStatus, dynamic respond)> DeleteCommentAsync(string articleId, string commentId, string type = "delete")
            {
                // Both precondition checks throw inside this try. An offline device or a missing
                // token therefore ends as the 404 tuple carrying the ErrorCode text, not as an
                // exception reaching the caller.
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(AppTools.ErrorCode.ERROR_100);

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(AppTools.ErrorCode.ERROR_101);

                    // The type value is forwarded unchanged, so this call sends whatever action
                    // the caller names, with delete only as the default.
                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", Current.AccessToken),
                        new KeyValuePair<string, string>("type", type),
                        new KeyValuePair<string, string>("article_id", articleId),
                        new KeyValuePair<string, string>("comment_id", commentId)
                    });

                    // The lambda starts a new PostAsync call each time the helper invokes it, and
                    // 4 is passed as the helper's second argument. The URL is BlogComments with
                    // the access token appended directly, with no separator added here.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ApiUrls.BlogComments + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    // Success is judged from the Status in the body, not the HTTP status code, so
                    // an HTTP 200 reply with any other Status goes to the error branch. An empty
                    // body deserializes to null, and the null-conditional turns that into a
                    // non-match rather than a crash.
                    var data = JsonConvert.DeserializeObject<MessageObject>(respond);
                    if (data?.Status == 200)
                    {
                        return (200, data);
                    }

                    // The same body is parsed a second time as ErrorObject. If that also yields
                    // null, the caller receives (400, null).
                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception e)
                {
                    // Any failure is reported and then returned with code 404: a precondition, the
                    // request, or malformed JSON in either deserialization. Callers must check
                    // apiStatus before treating respond as a model.
                    Methods.DisplayReportResult(e);
                    return (404, "Error: " + e.Message);
                }
            }

            /// <summary>
            /// Reaction Article comment API 
            /// </summary>
            /// <param name="articleId"></param>
            /// <param name="p1"></param>
            /// <param name="reaction"></param>
            /// <param name="type"> like, dislikes or reply </param>
            /// <returns></returns>
            public static async Task<(int apiStatus, dynamic respond)> ReactionCommentAsync(string articleId, string p1, string reaction, string type = "like")
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(AppTools.ErrorCode.ERROR_100);

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(AppTools.ErrorCode.ERROR_101);

                    // These fields are common to every reaction type; the field that depends on p1
                    // is added below.
                    var list = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("user_id", Current.AccessToken),
                        new KeyValuePair<string, string>("article_id", articleId),
                        new KeyValuePair<string, string>("type", type),
                        new KeyValuePair<string, string>("reaction", reaction),
                    };

                    // p1 is a comment id for like and dislike but the reply text for reply. For
                    // example, type "reply" with p1 "Nice" posts text=Nice and no comment_id. Any
                    // other type adds neither field, so only the four common fields are sent.
                    switch (type)
                    {
                        case "like":
                        case "dislike":
                            list.Add(new KeyValuePair<string, string>("comment_id", p1));
                            break;
                        case "reply":
                            list.Add(new KeyValuePair<string, string>("text", p1));
                            break;
                    }

                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(list);

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ApiUrls.BlogComments + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    // Unlike the sibling methods, this one reads the raw api_status token before
                    // choosing a model. JObject.Parse throws on a body that is not a JSON object,
                    // and the catch turns that into the 404 tuple. A missing token gives null and
                    // falls to the error branch.
                    if (JObject.Parse(respond)["api_status"]?.ToString() == "200")
                    {
                        // The body is parsed a second time, now into the reaction model, only once
                        // the status check has passed.
                        var data = JsonConvert.DeserializeObject<ReactionBlogCommentObject>(respond);
                        return (200, data);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResult(e);
                    return (404, "Error: " + e.Message);
                }
            }

            /// <summary>
            /// Like UnLike Blog Comment API 
            /// </summary>
            /// <param name="articleId"></param>
            /// <param name="commentId"></param>
            /// <param name="type"> like or unlike </param>
            /// <returns></returns>
            public static async Task<(int apiStatus, dynamic respond)> LikeUnLikeCommentAsync(string articleId, string commentId, string type = "like")
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(AppTools.ErrorCode.ERROR_100);

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(AppTools.ErrorCode.ERROR_101);

                    // like_type is fixed to like here while type carries like or unlike, so the
                    // two fields are set independently.
                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", Current.AccessToken),
                        new KeyValuePair<string, string>("article_id", articleId),
                        new KeyValuePair<string, string>("comment_id", commentId),
                        new KeyValuePair<string, string>("type", type),
                        new KeyValuePair<string, string>("like_type", "like")
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ApiUrls.BlogComments + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    // The reply is read as TypeCodeObject, whose Status decides success the same
                    // way as in the delete call.
                    var data = JsonConvert.DeserializeObject<TypeCodeObject>(respond);
                    if (data?.Status == 200)
                    {
                        return (200, data);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResult(e);
                    return (404, "Error: " + e.Message);
                }
            }

            /// <summary>
            /// DisLike UnDisLike Blog Comment API 
            /// </summary>
            /// <param name="articleId"></param>
            /// <param name="commentId"></param>
            /// <param name="type"> dislike or undislike </param>
            /// <returns></returns>
            public static async Task<(int apiStatus, dynamic respond)> DisLikeUnDisLikeCommentAsync(string articleId, string commentId, string type = "dislike")
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(AppTools.ErrorCode.ERROR_100);

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(AppTools.ErrorCode.ERROR_101);

                    // Differs from the like call only in like_type, fixed to unlike, and in the
                    // default type of dislike. The endpoint, the retry call and the parsing steps
                    // are the same.
                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", Current.AccessToken),
                        new KeyValuePair<string, string>("article_id", articleId),
                        new KeyValuePair<string, string>("comment_id", commentId),
                        new KeyValuePair<string, string>("type", type),
                        new KeyValuePair<string, string>("like_type", "unlike")
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ApiUrls.BlogComments + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    var data = JsonConvert.DeserializeObject<TypeCodeObject>(respond);
                    if (data?.Status == 200)
                    {
                        return (200, data);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception e)
                {
                    // As in the other methods, no exception escapes: the message is returned as a
                    // string prefixed with "Error: ".
                    Methods.DisplayReportResult(e);
                    return (404, "Error: " + e.Message);
                }
            }
        }
        #endregion
    }
}
