/*
 * Wraps four post endpoints of a web API as async calls that return a status code paired with a
 * result object. Each method checks network connectivity and a stored access token, builds a
 * form-encoded body that repeats the token, and posts it through a shared HttpClient via a retry
 * helper, with the token also appended to the endpoint URL. The first two methods parse the reply
 * themselves into a typed success object or an error object. The last two pass the response to a
 * shared reader. Failures are reported and returned as 404 with a message rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        //========================= Posts =============================

        public static partial class Posts
        {
            //Get Posts Actions >> action : 'reactions' , 'post_reactions', 'share' , 'save_post' , 'show_post_stats'
            public static async Task<(int apiStatus, object result)> PostActionsAsync(string postId, string action, string reaction = "", string text = "", string privacyType = "")
            //reaction : like , love , haha , wow , sad , angry
            {
                // Every exception in this block, including the two precondition checks thrown on
                // purpose, ends in the catch as (404, message), so callers must branch on the
                // status code rather than catch.
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.OnWoWonder.WoWonder_Connection_Not_Available);

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.OnWoWonder.WoWonder_Error_AccessToken);

                    // All six fields are sent even when empty, so a plain 'share' call still posts
                    // empty reaction, text and privacyType values.
                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken) ,
                        new KeyValuePair<string, string>("post_id", postId) ,
                        new KeyValuePair<string, string>("action", action) ,
                        new KeyValuePair<string, string>("reaction", reaction) ,
                        new KeyValuePair<string, string>("text", text) ,
                        new KeyValuePair<string, string>("privacyType", privacyType) ,
                    });

                    HttpClient client = HttpClientHelper.Client;
                    // The lambda lets the retry helper issue the post again, and 4 is passed as
                    // its retry setting; the token is sent both as a URL suffix and in the body.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => client.PostAsync(InitializeWoWonder.Post_Actions + Current.AccessToken, formContent), 4);
                    var contentString = await response.Content.ReadAsStringAsync();
                    // The null-conditional check covers a body that deserializes to null; any
                    // status other than 200 falls through to the error path, so a body with status
                    // 400 gives (400, ErrorObject).
                    var data = JsonConvert.DeserializeObject<PostActionsObject>(contentString);
                    if (data?.Status == 200)
                    {
                        // Connectivity is checked again after a successful reply; if the network
                        // dropped meanwhile, the parsed data is discarded and the caller gets 404
                        // instead.
                        if (!Methods.Network.IsConnected)
                            throw new Exception(InitializeWoWonder.OnWoWonder.WoWonder_Connection_Not_Available);

                        return (200, data);
                    }

                    // The same text is parsed a second time as an error shape; if it is not JSON
                    // at all, this throws and the caller receives 404 rather than 400.
                    var error = JsonConvert.DeserializeObject<ErrorObject>(contentString);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    // Here 404 marks a local failure such as no network, no token, or a transport
                    // or parse error, not an HTTP 404 from the server.
                    return (404, "PostActions Exception >> " + e.Message);
                }
            }

            //Get Data Post
            public static async Task<(int apiStatus, object result)> GetPostDataAsync(string postId, string fetch = "post_data,post_comments,post_wondered_users,post_liked_users", string addView = "")
            //fetch: user_data,post_data,post_comments
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.OnWoWonder.WoWonder_Connection_Not_Available);

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.OnWoWonder.WoWonder_Error_AccessToken);

                    // The default fetch value requests four sections as one comma-separated field;
                    // an empty addView is still sent under the key "viewed".
                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken) ,
                        new KeyValuePair<string, string>("post_id", postId) ,
                        new KeyValuePair<string, string>("fetch", fetch) , 
                        new KeyValuePair<string, string>("viewed", addView) , 
                    });

                    HttpClient client = HttpClientHelper.Client;
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => client.PostAsync(InitializeWoWonder.Post_Data + Current.AccessToken, formContent), 4);
                    var contentString = await response.Content.ReadAsStringAsync();

                    // Same two-step parse as PostActionsAsync: status 200 yields
                    // GetPostDataObject, and anything else is reparsed as ErrorObject.
                    var data = JsonConvert.DeserializeObject<GetPostDataObject>(contentString);
                    if (data?.Status == 200)
                    {
                        if (!Methods.Network.IsConnected)
                            throw new Exception(InitializeWoWonder.OnWoWonder.WoWonder_Connection_Not_Available);

                        return (200, data);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(contentString);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "GetPostData Exception >> " + e.Message);
                }
            }

            //Search in posts.  >> type : search , get_news_feed
            public static async Task<(int apiStatus, object result)> GetGlobalPost(string limit = "32", string offset = "0", string type = "get_news_feed", string p3 = "", string hash = "", string filter = "", string adId = "", string postType = "")
            //type : search , get_news_feed, my_images , public_images , search_for_posts , get_categorie_posts , get_user_posts , get_user_photos, get_page_posts , get_group_posts 
            //filter : media , links 
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.OnWoWonder.WoWonder_Connection_Not_Available);

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.OnWoWonder.WoWonder_Error_AccessToken);

                    // These six fields are always sent, even when ad_id and p3 are empty; the
                    // optional fields below are appended only when they are set.
                    var dictionary = new List<KeyValuePair<string, string>>()
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("type", type),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                        new KeyValuePair<string, string>("ad_id", adId),
                        new KeyValuePair<string, string>("p3", p3)
                    };

                    // filter is only sent for the "search" type, so type "get_news_feed" with
                    // filter "media" posts no filter field at all.
                    if (type == "search" && filter != "")
                    {
                        dictionary.Add(new KeyValuePair<string, string>("filter", filter));
                    }

                    // An empty hash leaves out hash_id entirely instead of sending an empty value.
                    if (hash != "")
                    {
                        dictionary.Add(new KeyValuePair<string, string>("hash_id", hash));
                    }

                    if (postType != "")
                    {
                        dictionary.Add(new KeyValuePair<string, string>("post_type", postType));
                    }

                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(dictionary);

                    HttpClient client = HttpClientHelper.Client;
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => client.PostAsync(InitializeWoWonder.Global_Post + Current.AccessToken, formContent), 4);
                    // Reading and parsing run on the thread pool, and the shared reader decides
                    // both the status code and the result object, unlike the inline parsing in the
                    // first two methods.
                    return await Task.Run(() => HttpClientHelper.ReadPostAsync(response));
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    // Unlike the first two methods, the message is returned without a method-name
                    // prefix.
                    return (404, e.Message);
                }
            }

            //Get Posts Trending
            public static async Task<(int apiStatus, object result)> GetPopularPost(string limit = "32", string offset = "", string lastTotal = "", string p3 = "")
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.OnWoWonder.WoWonder_Connection_Not_Available);

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.OnWoWonder.WoWonder_Error_AccessToken);

                    // offset defaults to an empty string here, whereas GetGlobalPost defaults it
                    // to "0"; last_total is sent next to offset and limit for paging.
                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken) ,
                        new KeyValuePair<string, string>("last_total", lastTotal) ,
                        new KeyValuePair<string, string>("limit", limit) ,
                        new KeyValuePair<string, string>("offset", offset) ,
                        new KeyValuePair<string, string>("p3", p3),
                    });

                    HttpClient client = HttpClientHelper.Client;
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => client.PostAsync(InitializeWoWonder.Post_Trending + Current.AccessToken, formContent), 4);
                    // Status and result come from the shared reader, the same as in GetGlobalPost.
                    return await Task.Run(() => HttpClientHelper.ReadPostAsync(response));
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, e.Message);
                }
            }
        }
    }
}
