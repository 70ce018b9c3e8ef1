/*
 * Sends authenticated form-encoded POST requests to fetch boosted posts, share a post, list the
 * users who reacted to a post, and add a poll, each returning a status code paired with a response
 * object. Every method first checks network connectivity and that Current.AccessToken is set, and
 * throws when either fails, so the method's catch logs the error through
 * Methods.DisplayReportResultTrack and returns 404 with a message. Requests go through
 * HttpClientHelper.ExecuteWithRetryAsync with a count of 4, and the token is appended to the
 * endpoint URL as well as sent in the form. Apart from GetBoostedPost, which hands the response to
 * HttpClientHelper.ReadPostAsync, each method parses the body into a typed object and returns 200
 * when its Status is 200, otherwise it reparses the body as ErrorObject and returns 400.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Posts;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Posts
        {
            /// <summary>
            /// The request carries only the token and timezone, with no paging or filter fields,
            /// and the returned tuple is whatever HttpClientHelper.ReadPostAsync produces.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> GetBoostedPost()
            {
                try
                {
                    if (Methods.Network.IsConnected == false)
                        throw new Exception(WoWonder.WoWonderTools.GetTranslationByName("Please check your internet connection and try again."));
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(WoWonder.WoWonderTools.GetTranslationByName("Please login first."));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("timezone", WoWonder.WoWonderTools.GetTimeZone())
                    });

                    // The lambda issues a new PostAsync call each time the helper invokes it, and
                    // 4 is passed as the retry count.
                    HttpResponseMessage response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(Global.Get_boosted_Posts + Current.AccessToken, formContent), 4);
                    // Reading the response is moved onto the thread pool with Task.Run, and its
                    // awaited tuple becomes this method's result unchanged.
                    return await Task.Run(() => HttpClientHelper.ReadPostAsync(response));
                }
                catch (Exception e)
                {
                    // Any exception ends up here, including the connectivity and login checks
                    // thrown above, so a caller gets 404 with the exception message instead of an
                    // exception.
                    Methods.DisplayReportResultTrack(e, "GetBoostedPost");
                    return (404, e.Message);
                }
            }

            /// <summary>
            /// p1 is the id of the share target, and the form key it is sent under depends on type.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> SharePostToAsync(string postId, string p1, string type, string text)
            {
                try
                {
                    if (Methods.Network.IsConnected == false)
                        throw new Exception(WoWonder.WoWonderTools.GetTranslationByName("Please check your internet connection and try again."));
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(WoWonder.WoWonderTools.GetTranslationByName("Please login first."));

                    var d = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("type", type),
                        new KeyValuePair<string, string>("post_id", postId),
                        new KeyValuePair<string, string>("text", text)
                    };
                    // For example, type "group" with p1 "12" adds group_id=12. Any type other than
                    // profile, group or page_status sends only the four base fields and ignores
                    // p1. The match is case-sensitive.
                    if (type == "profile")
                        d.Add(new KeyValuePair<string, string>("profile_user_id", p1));
                    else if (type == "group")
                        d.Add(new KeyValuePair<string, string>("group_id", p1));
                    else if (type == "page_status") d.Add(new KeyValuePair<string, string>("page_id", p1));

                    var formContent = new FormUrlEncodedContent(d);

                    HttpResponseMessage response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(Global.Share_posts + Current.AccessToken, formContent), 4);
                    // The body is read once as a string so that the same JSON can be parsed again
                    // as an error object below.
                    var json = await response.Content.ReadAsStringAsync(); // Response Json

                    var data = JsonConvert.DeserializeObject<SharePostToObject>(json);

                    // A null result or any Status other than 200 falls through to the error path.
                    // The HTTP status of the response itself is not checked.
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }

                    // The same JSON is reparsed as ErrorObject, so 400 here stands for every
                    // non-200 Status the server reports.
                    var error = JsonConvert.DeserializeObject<ErrorObject>(json);
                    return (400, error);

                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, "SharePostToAsync");
                    return (404, e.Message);
                }
            }

            /// <summary>
            /// With the defaults, this asks for 30 users and sends fetch "1,2,3,4,5,6" verbatim.
            /// The action is selected by the fixed "s" value "get-reactions-users", posted to
            /// Global.PostActions.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> GetPostReactionsAsync(string postId, string limit = "30", string typeReaction = "", string offset = "", string fetch = "1,2,3,4,5,6")
            {
                try
                {
                    if (Methods.Network.IsConnected == false)
                        throw new Exception(WoWonder.WoWonderTools.GetTranslationByName("Please check your internet connection and try again."));
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(WoWonder.WoWonderTools.GetTranslationByName("Please login first."));

                    var list = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("s", "get-reactions-users"),
                        new KeyValuePair<string, string>("post_id", postId),
                        new KeyValuePair<string, string>("fetch", fetch),
                        new KeyValuePair<string, string>("limit", limit),
                    };

                    // typeReaction chooses which per-reaction cursor key carries offset. For
                    // example, "Love" with offset "57" adds love_last_id=57. A whitespace or empty
                    // offset, or any typeReaction not listed (including the default ""), adds no
                    // cursor at all. The names match case-sensitively, so "like" adds nothing.
                    switch (typeReaction)
                    {
                        case "Like":
                            if (!string.IsNullOrWhiteSpace(offset))
                                list.Add(new KeyValuePair<string, string>("like_last_id", offset));
                            break;
                        case "Love":
                            if (!string.IsNullOrWhiteSpace(offset))
                                list.Add(new KeyValuePair<string, string>("love_last_id", offset));
                            break;
                        case "HaHa":
                            if (!string.IsNullOrWhiteSpace(offset))
                                list.Add(new KeyValuePair<string, string>("haha_last_id", offset));
                            break;
                        case "Wow":
                            if (!string.IsNullOrWhiteSpace(offset))
                                list.Add(new KeyValuePair<string, string>("wow_last_id", offset));
                            break;
                        case "Sad":
                            if (!string.IsNullOrWhiteSpace(offset))
                                list.Add(new KeyValuePair<string, string>("sad_last_id", offset));
                            break;
                        case "Angry":
                            if (!string.IsNullOrWhiteSpace(offset))
                                list.Add(new KeyValuePair<string, string>("angry_last_id", offset));
                            break;
                    }

                    var formContent = new FormUrlEncodedContent(list);

                    HttpResponseMessage response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(Global.PostActions + Current.AccessToken, formContent), 4);
                    var json = await response.Content.ReadAsStringAsync(); // Response Json

                    var data = JsonConvert.DeserializeObject<PostReactionsObject>(json);

                    if (data != null && data.Status == 200)
                    {
                        // Connectivity is checked again after a successful parse. If it has
                        // dropped, the parsed data is discarded and the catch returns 404.
                        if (Methods.Network.IsConnected == false)
                            throw new Exception(WoWonder.WoWonderTools.GetTranslationByName("Please check your internet connection and try again."));

                        return (200, data);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(json);
                    return (400, error);

                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, "GetPostReactionsAsync");
                    // Unlike the other methods, this one prefixes the exception message with "
                    // Please try again later ", leading space included.
                    return (404, " Please try again later " + e.Message);
                }
            }

            /// <summary>
            /// The request sends only the token and poll_id to Global.Add_Poll_Post, and the retry,
            /// parse and error handling follow the same pattern as SharePostToAsync.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> AddPollPostAsync(string pollId)
            {
                try
                {
                    if (Methods.Network.IsConnected == false)
                        throw new Exception(WoWonder.WoWonderTools.GetTranslationByName("Please check your internet connection and try again."));
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(WoWonder.WoWonderTools.GetTranslationByName("Please login first."));

                    var formContent = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("poll_id", pollId)
                    });
                    HttpResponseMessage response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(Global.Add_Poll_Post + Current.AccessToken, formContent), 4);
                    var json = await response.Content.ReadAsStringAsync(); // Response Json

                    var data = JsonConvert.DeserializeObject<AddPollPostObject>(json);

                    // As in the other methods, only a non-null object whose Status is exactly 200
                    // counts as success. Anything else returns 400 with the parsed ErrorObject.
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(json);
                    return (400, error);

                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, "AddPollPostAsync");
                    return (404, e.Message);
                }
            }
        }
    }
}
