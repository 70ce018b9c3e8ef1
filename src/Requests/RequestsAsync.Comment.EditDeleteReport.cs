/*
 * Sends comment actions (dislike or undislike, edit, delete and report) to the server as
 * form-encoded POSTs and maps each JSON reply onto a status tuple. Every method first requires
 * Methods.State.IsInitialized and a non-empty result from GlobalMethodsDE.Q on AppCore.DE.Js. It
 * then builds a key/value list and posts it through HttpClientHelper.ExecuteWithRetryAsync to a
 * UrlLinkHelper base URL with Current.AccessToken appended, and reads api_status from the reply.
 * The code is 200 with a CodeObject when api_status is "200", 400 with an error object otherwise,
 * and 404 with a message string when anything throws, so callers must check the code before
 * casting the object.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GaldaLia.Classes.Global;
using static GaldaLia.InitializeBriteRio;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Comment
        {
            /// <summary>
            /// Posts a dislike or undislike for a comment, and type both goes into the body and
            /// picks the extra id pair. For "dislike" the id is also sent as comment_hash_id next
            /// to comment_id; for "undislike" a second comment_id pair is appended; any other type
            /// value sends only the three base fields.
            /// </summary>
            public static async Task<(int respondCode, object respond)> DislikeUnDislikeCommentAsync(string p0, string type) // type = dislike //undislike
            {
                try
                {
                    // Both guards throw rather than return, so the catch block below turns them
                    // into the 404 result carrying the message text.
                    if (!Methods.State.IsInitialized)
                        throw new Exception(GlobalMethodsDE.BinaryD("Sorry! you are still unsigned up with your BriteRio account."));
                    // If Q yields null or an empty string, the method stops here before building
                    // or sending any request.
                    if (string.IsNullOrEmpty(GlobalMethodsDE.Q(AppCore.DE.Js)))
                        throw new Exception(GlobalMethodsDE.BinaryD("Please check your user access_token"));

                    var values = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("comment_id", p0),
                        new KeyValuePair<string, string>("access_token", GlobalMethodsDE.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("type", type),
                    };

                    // The comparisons are exact and case-sensitive, so a type of "Dislike" matches
                    // neither branch and adds no extra id.
                    if (type == "undislike")
                    {
                        values.Add(new KeyValuePair<string, string>("comment_id", p0));
                    }
                    else if (type == "dislike")
                    {
                        values.Add(new KeyValuePair<string, string>("comment_hash_id", p0));
                    }

                    // FormUrlEncodedContent writes the pairs in list order, repeated keys
                    // included, e.g. "undislike" yields comment_id twice in the body.
                    var content = new FormUrlEncodedContent(values);

                    //Sending a request to a server
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(UrlLinkHelper.Comments + Current.AccessToken, content), 4);

                    // The body is read whatever the HTTP status, because success is judged only
                    // from the api_status field inside the JSON.
                    var respond = await response.Content.ReadAsStringAsync();
                    // JObject.Parse throws on a body that is not a JSON object, such as an HTML
                    // error page, and that lands in the catch and returns 404.
                    dynamic jem = JObject.Parse(respond);
                    // A missing api_status gives null, which fails the "200" test and takes the
                    // error branch; a numeric 200 in the JSON still matches because its ToString
                    // renders "200".
                    var check = jem["api_status"]?.ToString() ?? default(string);
                    if (check == "200") //success
                    {
                        var respondObject = JsonConvert.DeserializeObject<CodeObject>(respond);
                        return (200, respondObject);
                    }
                    else //Error 
                    {
                        // This method reads its error body as ErrorObject, while the other three
                        // use MessageObject, so a caller casting the 400 payload must expect a
                        // different type here.
                        var respondObject = JsonConvert.DeserializeObject<ErrorObject>(respond);

                        return (400, respondObject);
                    }
                }
                catch (Exception e)
                {
                    // The exception is passed to Methods.HandleException and the method then
                    // returns normally with 404 and the message appended, so no exception reaches
                    // the caller.
                    Methods.HandleException(e);
                    return (404, "Json Parse error try again " + e.Message);
                }
            }

            /// <summary>
            /// Edits a comment or a reply; the new text and the type are always sent, and type only
            /// decides which id key carries p0.
            /// </summary>
            public static async Task<(int respondCode, object respond)> EditCommentAsync(string p0, string text, string type = "edit") // type = edit
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(GlobalMethodsDE.BinaryD("Sorry! you are still unsigned up with your BriteRio account."));
                    if (string.IsNullOrEmpty(GlobalMethodsDE.Q(AppCore.DE.Js)))
                        throw new Exception(GlobalMethodsDE.BinaryD("Please check your user access_token"));


                    var values = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("text", text),
                        new KeyValuePair<string, string>("access_token", GlobalMethodsDE.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("type", type),
                    };

                    // With "edit" the id goes out as comment_id, with "edit_reply" as reply_id;
                    // any other type sends text and token with no id at all.
                    if (type == "edit")
                    {
                        values.Add(new KeyValuePair<string, string>("comment_id", p0));
                    }
                    else if (type == "edit_reply")
                    {
                        values.Add(new KeyValuePair<string, string>("reply_id", p0));
                    }

                    var content = new FormUrlEncodedContent(values);

                    //Sending a request to a server
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(UrlLinkHelper.Comments + Current.AccessToken, content), 4);

                    var respond = await response.Content.ReadAsStringAsync();
                    dynamic jem = JObject.Parse(respond);
                    var check = jem["api_status"]?.ToString() ?? default(string);
                    if (check == "200") //success
                    {
                        var respondObject = JsonConvert.DeserializeObject<CodeObject>(respond);
                        return (200, respondObject);
                    }
                    else //Error 
                    {
                        // Any reply whose api_status is not "200" is read as MessageObject and
                        // returned with code 400.
                        var respondObject = JsonConvert.DeserializeObject<MessageObject>(respond);

                        return (400, respondObject);
                    }
                }
                catch (Exception e)
                {
                    // Same fallback as the other methods: the exception goes to HandleException,
                    // then 404 with the message text is returned.
                    Methods.HandleException(e); return (404, "Json Parse error try again " + e.Message);
                }
            }

            /// <summary>
            /// Deletes a comment or a reply through the same Comments URL that edit and dislike
            /// use, so only the type value and the id key tell these requests apart.
            /// </summary>
            public static async Task<(int respondCode, object respond)> DeleteCommentAsync(string p0, string type = "delete") // type = delete
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(GlobalMethodsDE.BinaryD("Sorry! you are still unsigned up with your BriteRio account."));
                    if (string.IsNullOrEmpty(GlobalMethodsDE.Q(AppCore.DE.Js)))
                        throw new Exception(GlobalMethodsDE.BinaryD("Please check your user access_token"));

                    // No text field here; only the token and type are fixed, and the id key is
                    // chosen from type just below.
                    var values = new List<KeyValuePair<string, string>>
                    {
                      new KeyValuePair<string, string>("access_token", GlobalMethodsDE.A(AppCore.DE.Js)),
                      new KeyValuePair<string, string>("type", type),
                    };

                    // "delete" sends p0 as comment_id and "delete_reply" as reply_id; an unmatched
                    // type posts just the token and type.
                    if (type == "delete")
                    {
                        values.Add(new KeyValuePair<string, string>("comment_id", p0));
                    }
                    else if (type == "delete_reply")
                    {
                        values.Add(new KeyValuePair<string, string>("reply_id", p0));
                    }

                    var content = new FormUrlEncodedContent(values);

                    //Sending a request to a server
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(UrlLinkHelper.Comments + Current.AccessToken, content), 4);

                    var respond = await response.Content.ReadAsStringAsync();
                    dynamic jem = JObject.Parse(respond);
                    var check = jem["api_status"]?.ToString() ?? default(string);
                    if (check == "200") //success
                    {
                        var respondObject = JsonConvert.DeserializeObject<CodeObject>(respond);
                        return (200, respondObject);
                    }
                    else //Error 
                    {
                        var respondObject = JsonConvert.DeserializeObject<MessageObject>(respond);

                        return (400, respondObject);
                    }
                }
                catch (Exception e)
                {
                    Methods.HandleException(e); return (404, "Json Parse error try again " + e.Message);
                }
            }

            /// <summary>
            /// Reports a comment through the separate CommentReport URL, and sends no type field,
            /// just the token and comment_id.
            /// </summary>
            public static async Task<(int respondCode, object respond)> ReportCommentAsync(string p0)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(GlobalMethodsDE.BinaryD("Sorry! you are still unsigned up with your BriteRio account."));
                    if (string.IsNullOrEmpty(GlobalMethodsDE.Q(AppCore.DE.Js)))
                        throw new Exception(GlobalMethodsDE.BinaryD("Please check your user access_token"));

                    var values = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("access_token", GlobalMethodsDE.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("comment_id", p0),
                    };

                    var content = new FormUrlEncodedContent(values);

                    //Sending a request to a server
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(UrlLinkHelper.CommentReport + Current.AccessToken, content), 4);

                    var respond = await response.Content.ReadAsStringAsync();
                    dynamic jem = JObject.Parse(respond);
                    // Defaults to an empty string rather than null; either way a missing status
                    // fails the "200" test and takes the error branch.
                    var check = jem["api_status"]?.ToString() ?? "";
                    if (check == "200") //success
                    {
                        var respondObject = JsonConvert.DeserializeObject<CodeObject>(respond);
                        return (200, respondObject);
                    }
                    else //Error 
                    {
                        var respondObject = JsonConvert.DeserializeObject<MessageObject>(respond);

                        return (400, respondObject);
                    }
                }
                catch (Exception e)
                {
                    // Errors from the guards, the network call or JSON parsing all end here and
                    // come back as 404 with the message text.
                    Methods.HandleException(e);
                    return (404, "Json Parse error try again " + e.Message);
                }
            }
        }
    }
}
