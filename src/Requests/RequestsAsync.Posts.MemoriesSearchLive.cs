/*
 * Five request wrappers send form-encoded POSTs to the server, each with the access token appended
 * to an endpoint constant, and return a tuple of a status code and a dynamic payload. Every method
 * first checks network connectivity and then checks for a stored user id, throwing into its own
 * catch block when either check fails. The memories and search calls hand the raw response to
 * HttpClientHelper readers. The three live calls share the update-post endpoint, are told apart by
 * the "tab" field, and parse the JSON themselves: a typed object with 200 on success, or an
 * ErrorObject with 400 otherwise. Any exception is logged and returned as 404 with its message.
 */
using AppCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Posts;
using static GaldaLia.InitializeWoWonder;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Posts
        {
            /// <summary>
            /// Sends user_id and type, which defaults to "all", to the memories endpoint; the tuple
            /// produced by HttpClientHelper.ReadMemoriesAsync is returned as is, so this method
            /// defines no success rule of its own.
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> FetchMemoriesPostAsync(string type = "all")
            {
                try
                {
                    // The connectivity check runs before the login check, so a device that is
                    // offline and logged out gets the NotConnected message; both throws land in
                    // the catch below, so callers receive a 404 tuple rather than an exception.
                    if (!Methods.Network.IsConnected)
                        throw new Exception(WoWonderToolsFactory.BinaryD("NotConnected"));

                    // Login is judged only by whether the stored user id value is null or empty.
                    if (string.IsNullOrEmpty(WoWonderToolsFactory.GetValue(WTokenKeys.UserId)))
                        throw new Exception(WoWonderToolsFactory.BinaryD("NotLogin"));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", WoWonderToolsFactory.EncodeString(WTokenKeys.UserId)),
                        new KeyValuePair<string, string>("type", type),
                    });
                    // The lambda builds a fresh PostAsync call each time ExecuteWithRetryAsync
                    // invokes it, with the access token concatenated directly onto the endpoint
                    // string; 4 is passed as the helper's retry argument.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(WRequestType.PostFetchMemories + Current.AccessToken, formContent), 4);

                    // Reading the response runs on the thread pool through Task.Run, and its tuple
                    // is awaited and returned unchanged.
                    return await Task.Run(() => HttpClientHelper.ReadMemoriesAsync(response));
                }
                catch (Exception e)
                {
                    // Every failure, including the two precondition throws, is reported as status
                    // 404 with the exception message as the payload, so callers must check the
                    // status before treating respond as a typed object.
                    IoLogs.Error(e, nameof(Posts), nameof(FetchMemoriesPostAsync), 460);
                    return (404, e.Message);
                }
            }

            //Get Search For Posts
            public static async Task<(int apiStatus, dynamic respond)> SearchForPosts(string limit, string offset, string p2, string searchQuery, string type = "user,page,group")
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(WoWonderToolsFactory.BinaryD("NotConnected"));

                    if (string.IsNullOrEmpty(WoWonderToolsFactory.GetValue(WTokenKeys.UserId)))
                        throw new Exception(WoWonderToolsFactory.BinaryD("NotLogin"));

                    // All six fields are sent exactly as given with no checks on limit or offset;
                    // p2 goes out under the "public" key, and the default type "user,page,group"
                    // is sent as a single comma-separated value.
                    var formContent = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("user_id", WoWonderToolsFactory.EncodeString(WTokenKeys.UserId)),
                        new KeyValuePair<string, string>("type", type),
                        new KeyValuePair<string, string>("offset", offset),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("query", searchQuery),
                        new KeyValuePair<string, string>("public", p2),
                    });
                    // Same token-suffixed POST and retry argument as the memories call, only
                    // against the search endpoint.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(WRequestType.PostSearchPosts + Current.AccessToken, formContent), 4);

                    return await Task.Run(() => HttpClientHelper.ReadPostAsync(response));
                }
                catch (Exception e)
                {
                    IoLogs.Error(e, nameof(Posts), nameof(SearchForPosts), 502);
                    return (404, e.Message);
                }
            }

            //Start Live Video
            public static async Task<(int apiStatus, dynamic respond)> CreateLiveAsync(string streamName)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(WoWonderToolsFactory.BinaryD("NotConnected"));

                    if (string.IsNullOrEmpty(WoWonderToolsFactory.GetValue(WTokenKeys.UserId)))
                        throw new Exception(WoWonderToolsFactory.BinaryD("NotLogin"));

                    // The "insert_post" tab with a stream_name turns this call on the shared
                    // update-post endpoint into the creation of a live post.
                    var formContent = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("user_id", WoWonderToolsFactory.EncodeString(WTokenKeys.UserId)),
                        new KeyValuePair<string, string>("tab", "insert_post"),
                        new KeyValuePair<string, string>("stream_name", streamName)
                    });

                    // The body is read as a string here, unlike the two methods above, because
                    // this method parses the JSON itself and may parse the same text twice.
                    var response = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(WRequestType.PostUpdatePostApi + Current.AccessToken, formContent), 4)).Content.ReadAsStringAsync();

                    var dataQuryObject = JsonConvert.DeserializeObject<AddPostObject>(response);
                    // Success needs both a non-null result and ApiStatus 200 in the JSON body; the
                    // HTTP status of the response is never inspected. A body whose ApiStatus is
                    // 400 is parsed a second time as ErrorObject and returned with 400, while text
                    // that is not JSON makes DeserializeObject throw and ends in the 404 path.
                    if (dataQuryObject != null && dataQuryObject.ApiStatus == 200)
                    {
                        return (200, dataQuryObject);
                    }
                    else
                    {
                        var dataError = JsonConvert.DeserializeObject<ErrorObject>(response);
                        return (400, dataError);
                    }
                }
                catch (Exception e)
                {
                    IoLogs.Error(e, nameof(Posts), nameof(CreateLiveAsync), 709);
                    return (404, e.Message);
                }
            }

            public static async Task<(int apiStatus, dynamic respond)> DeleteLiveAsync(string postId)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(WoWonderToolsFactory.BinaryD("NotConnected"));

                    if (string.IsNullOrEmpty(WoWonderToolsFactory.GetValue(WTokenKeys.UserId)))
                        throw new Exception(WoWonderToolsFactory.BinaryD("NotLogin"));

                    // The "live_ended" tab together with the post id tells the shared endpoint
                    // that this live post has ended.
                    var formContent = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("user_id", WoWonderToolsFactory.EncodeString(WTokenKeys.UserId)),
                        new KeyValuePair<string, string>("tab", "live_ended"),
                        new KeyValuePair<string, string>("post_id", postId)
                    });

                    var response = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(WRequestType.PostUpdatePostApi + Current.AccessToken, formContent), 4)).Content.ReadAsStringAsync();

                    var dataQuryObject = JsonConvert.DeserializeObject<CheckCommentsLiveObject>(response);
                    // Success is read from Status on CheckCommentsLiveObject rather than from
                    // ApiStatus, which CreateLiveAsync checks on AddPostObject.
                    if (dataQuryObject != null && dataQuryObject.Status == 200)
                    {
                        return (200, dataQuryObject);
                    }
                    else
                    {
                        var dataError = JsonConvert.DeserializeObject<ErrorObject>(response);
                        return (400, dataError);
                    }
                }
                catch (Exception e)
                {
                    IoLogs.Error(e, nameof(Posts), nameof(DeleteLiveAsync), 750);
                    return (404, e.Message);
                }
            }

            public static async Task<(int apiStatus, dynamic respond)> CheckCommentsLiveAsync(string postId, string page, string limit, string offset, string resourceId = "", string sid = "", string fileList = "")
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(WoWonderToolsFactory.BinaryD("NotConnected"));

                    if (string.IsNullOrEmpty(WoWonderToolsFactory.GetValue(WTokenKeys.UserId)))
                        throw new Exception(WoWonderToolsFactory.BinaryD("NotLogin"));

                    // The fields are kept in a list rather than passed straight to the content, so
                    // the optional live fields below can still be appended.
                    var dataPost = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("user_id", WoWonderToolsFactory.EncodeString(WTokenKeys.UserId)),
                        new KeyValuePair<string, string>("tab", "check_comments"),
                        new KeyValuePair<string, string>("page", page),
                        new KeyValuePair<string, string>("post_id", postId),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    };

                    // The three optional fields are considered only when page equals "live"
                    // exactly (case-sensitive), and each is added only when non-empty. For
                    // example, page "live" with sid "abc" and an empty resourceId adds only sid;
                    // with any other page value, all three are dropped even if supplied.
                    if (page == "live")
                    {
                        if (!string.IsNullOrEmpty(resourceId))
                            dataPost.Add(new KeyValuePair<string, string>("resource_id", resourceId));
                        if (!string.IsNullOrEmpty(sid))
                            dataPost.Add(new KeyValuePair<string, string>("sid", sid));
                        if (!string.IsNullOrEmpty(fileList))
                            dataPost.Add(new KeyValuePair<string, string>("files_list", fileList));
                    }
                    // The content is built only after every optional field has been added, because
                    // FormUrlEncodedContent encodes the pairs when it is constructed.
                    var formContent = new FormUrlEncodedContent(dataPost);

                    var response = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(WRequestType.PostUpdatePostApi + Current.AccessToken, formContent), 4)).Content.ReadAsStringAsync();

                    var dataQuryObject = JsonConvert.DeserializeObject<CheckCommentsLiveObject>(response);
                    // Same success rule as DeleteLiveAsync: a non-null object with Status 200
                    // returns 200, and anything else is re-parsed as ErrorObject and returned with
                    // 400.
                    if (dataQuryObject != null && dataQuryObject.Status == 200)
                    {
                        return (200, dataQuryObject);
                    }
                    else
                    {
                        var dataError = JsonConvert.DeserializeObject<ErrorObject>(response);
                        return (400, dataError);
                    }
                }
                catch (Exception e)
                {
                    IoLogs.Error(e, nameof(Posts), nameof(CheckCommentsLiveAsync), 875);
                    return (404, e.Message);
                }
            }
        }
    }
}
