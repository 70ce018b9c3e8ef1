/*
 * Wraps the article and comment endpoints of the remote API as static async calls that all follow
 * one pattern. Each call checks that the library is initialized and that a token exists, builds a
 * form body with the current user id and its own fields, and posts it through the shared retrying
 * HTTP helper to a URL ending in the access token. It then parses the JSON reply. Every method
 * returns a tuple whose code decides the type of the second item: 200 with the typed result, 400
 * with an ErrorObject, or 404 with a message string, so callers must branch on apiStatus before
 * casting respond.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Articles;
using GaldaLia.Classes.Global;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Article
        {
            /// <summary>
            /// Fetches a single article by id and returns the parsed GetArticlesObject on success;
            /// the other outcomes follow the shared tuple convention.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> GetBlogByIdAsync(string articleId)
            {
                try
                {
                    // Both guards throw instead of returning, so the catch below turns them into
                    // the 404 result. A caller that never initialized gets 404 with the
                    // ConnectionException text followed by the login error message, not a 400.
                    if (!Methods.State.IsInitialized)
                        throw new Exception(ErrorMessage.BriteRioErrorLogin);
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(ErrorMessage.BriteRioErrorLogin);

                    // Current.UserId is read at call time, so the form carries whichever user is
                    // signed in when the call is made.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id" , Current.UserId),
                        new KeyValuePair<string, string>("article_id" , articleId),
                    });

                    // The request is passed as a lambda rather than a started task, so the helper
                    // can call PostAsync itself, possibly more than once; 4 is the helper's second
                    // argument. The token is concatenated straight onto the endpoint URL, so it
                    // must already be in the form the server expects.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeBriteRio.UrlBriteRio.GetBlogById + Current.AccessToken, formContent), 4);
                    var responseString = await response.Content.ReadAsStringAsync();
                    // Success is decided by the Status field inside the JSON body, not by the HTTP
                    // status of the response. A body that parses to null falls through to the
                    // error branch.
                    var items = JsonConvert.DeserializeObject<GetArticlesObject>(responseString);
                    if (items != null && items.Status == 200)
                        return (200, items);
                    else
                    {
                        // The same text is parsed a second time, as an ErrorObject; if that parse
                        // also yields null, the 400 result carries a null respond.
                        var respondList = JsonConvert.DeserializeObject<ErrorObject>(responseString);
                        return (400, respondList);
                    }
                }
                catch (Exception e)
                {
                    // Any exception lands here, whether it comes from the guards, the network or
                    // malformed JSON. It is reported with this method's location strings and then
                    // collapsed into a 404 whose respond is a string rather than an object.
                    Methods.ErrorReporter(e, "RequestsAsync", "Article - 100", 101);
                    // For example, a JSON reader exception with message M yields (404,
                    // ErrorMessage.ConnectionException + M).
                    return (404, ErrorMessage.ConnectionException + e.Message);
                }
            }

            //==============================================================================================
            public static async Task<(int apiStatus, object respond)> GetCommentsAsync(string articleId, string limit, string offset)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(ErrorMessage.BriteRioErrorLogin);
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(ErrorMessage.BriteRioErrorLogin);

                    // The type value fetch selects the top-level comment listing on the shared
                    // comment endpoint. limit and offset are passed through unvalidated as
                    // strings, so limit "10" with offset "20" is sent verbatim as limit=10 and
                    // offset=20, and paging arithmetic is left to the caller.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id" , Current.UserId),
                        new KeyValuePair<string, string>("type" , "fetch"),
                        new KeyValuePair<string, string>("article_id" , articleId),
                        new KeyValuePair<string, string>("limit" , limit),
                        new KeyValuePair<string, string>("offset" , offset),
                    });

                    // The comment fetch, the reply fetch and both create calls post to this same
                    // endpoint and differ only in the form's type field.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeBriteRio.UrlBriteRio.GetCommentArticle + Current.AccessToken, formContent), 4);
                    var responseString = await response.Content.ReadAsStringAsync();
                    // The comment fetch, the reply fetch and both create calls all parse a
                    // successful reply into GetCommentsArticlesObject.
                    var items = JsonConvert.DeserializeObject<GetCommentsArticlesObject>(responseString);
                    if (items != null && items.Status == 200)
                        return (200, items);
                    else
                    {
                        var respondList = JsonConvert.DeserializeObject<ErrorObject>(responseString);
                        return (400, respondList);
                    }
                }
                catch (Exception e)
                {
                    Methods.ErrorReporter(e, "RequestsAsync", "Article - 147", 147);
                    return (404, ErrorMessage.ConnectionException + e.Message);
                }
            }

            /// <summary>
            /// Fetches one page of replies under a comment. It keys on comment_id instead of
            /// article_id and sends the type value fetch_replys exactly as written.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> GetReplyAsync(string commentId, string limit, string offset)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(ErrorMessage.BriteRioErrorLogin);
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(ErrorMessage.BriteRioErrorLogin);

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id" , Current.UserId),
                        new KeyValuePair<string, string>("type" , "fetch_replys"),
                        new KeyValuePair<string, string>("comment_id" , commentId),
                        new KeyValuePair<string, string>("limit" , limit),
                        new KeyValuePair<string, string>("offset" , offset),
                    });

                    // Same endpoint, retry argument and token suffix as the comment fetch; only
                    // the form fields above change the server's action.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeBriteRio.UrlBriteRio.GetCommentArticle + Current.AccessToken, formContent), 4);
                    var responseString = await response.Content.ReadAsStringAsync();
                    var items = JsonConvert.DeserializeObject<GetCommentsArticlesObject>(responseString);
                    if (items != null && items.Status == 200)
                        return (200, items);
                    else
                    {
                        var respondList = JsonConvert.DeserializeObject<ErrorObject>(responseString);
                        return (400, respondList);
                    }
                }
                catch (Exception e)
                {
                    Methods.ErrorReporter(e, "RequestsAsync", "Article - 193", 193);
                    return (404, ErrorMessage.ConnectionException + e.Message);
                }
            }

            //==============================================================================================
            public static async Task<(int apiStatus, object respond)> CreateCommentsAsync(string articleId, string text)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(ErrorMessage.BriteRioErrorLogin);
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(ErrorMessage.BriteRioErrorLogin);

                    // Posts a new top-level comment under the article. FormUrlEncodedContent
                    // form-encodes the text, so spaces, ampersands and equals signs in user input
                    // do not split the body into extra fields.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id" , Current.UserId),
                        new KeyValuePair<string, string>("type" , "comment"),
                        new KeyValuePair<string, string>("article_id" , articleId),
                        new KeyValuePair<string, string>("text" , text),
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeBriteRio.UrlBriteRio.GetCommentArticle + Current.AccessToken, formContent), 4);
                    var responseString = await response.Content.ReadAsStringAsync();
                    // A successful create is parsed as the same comment list type used for
                    // fetching, so callers read the result through GetCommentsArticlesObject.
                    var items = JsonConvert.DeserializeObject<GetCommentsArticlesObject>(responseString);
                    if (items != null && items.Status == 200)
                        return (200, items);
                    else
                    {
                        var respondList = JsonConvert.DeserializeObject<ErrorObject>(responseString);
                        return (400, respondList);
                    }
                }
                catch (Exception e)
                {
                    Methods.ErrorReporter(e, "RequestsAsync", "Article - 237", 237);
                    return (404, ErrorMessage.ConnectionException + e.Message);
                }
            }

            /// <summary>
            /// Posts a reply under an existing comment, sending both article_id and comment_id with
            /// type comment_reply. Neither id is checked here, so a comment that does not belong to
            /// the article is left for the server to accept or reject.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> CreateReplyAsync(string articleId, string commentId, string text)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(ErrorMessage.BriteRioErrorLogin);
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(ErrorMessage.BriteRioErrorLogin);

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id" , Current.UserId),
                        new KeyValuePair<string, string>("type" , "comment_reply"),
                        new KeyValuePair<string, string>("article_id" , articleId),
                        new KeyValuePair<string, string>("comment_id" , commentId),
                        new KeyValuePair<string, string>("text" , text),
                    });

                    // As with every call in this class, the token is appended to the URL at the
                    // moment the lambda runs, so each attempt the helper makes uses the current
                    // token.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeBriteRio.UrlBriteRio.GetCommentArticle + Current.AccessToken, formContent), 4);
                    var responseString = await response.Content.ReadAsStringAsync();
                    var items = JsonConvert.DeserializeObject<GetCommentsArticlesObject>(responseString);
                    if (items != null && items.Status == 200)
                        return (200, items);
                    else
                    {
                        var respondList = JsonConvert.DeserializeObject<ErrorObject>(responseString);
                        return (400, respondList);
                    }
                }
                catch (Exception e)
                {
                    // Failures are reported with this method's own location strings before being
                    // turned into the 404 string result, matching the other four methods.
                    Methods.ErrorReporter(e, "RequestsAsync", "Article - 283", 283);
                    return (404, ErrorMessage.ConnectionException + e.Message);
                }
            }
        }
    }
}
