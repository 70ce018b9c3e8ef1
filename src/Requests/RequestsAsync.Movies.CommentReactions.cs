/*
 * Sends comment actions for a movie to the movies API endpoint: deleting a comment, and liking or
 * disliking one. Each method checks the network and the stored access token, posts a URL-encoded
 * form that always includes the current user's id, then reads the body and deserializes it. All
 * three share one result convention: 200 with the parsed success object when the body's status
 * field is 200, 400 with the body parsed as an ErrorObject otherwise, and 404 with an error
 * message string when anything in the try throws. Callers receive the payload as dynamic and must
 * cast it to the type each method returns.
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
        //=================================================  Movies =======================================================
        public static partial class Movies
        {
            /// <summary>
            /// Delete movie comment 
            /// </summary>
            /// <param name="movieId"> The id of that movie which you want to delete comment from </param>
            /// <param name="commentId"> Comment id  </param>
            /// <param name="type"> delete  </param>
            public static async Task<(int apiStatus, dynamic respond)> DeleteCommentAsync(string movieId, string commentId, string type = "delete")
            {
                // Everything from the connection check to deserialization sits in this try, so a
                // missing network, an empty token, a failed request or unparseable JSON all end in
                // the catch below and yield 404 instead of propagating to the caller.
                try
                {
                    // ---------------- Don't Edit This ------------
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.GaldaLia.TestConnection);
                    // The token is appended to the endpoint URL rather than sent in the form, so
                    // an empty token would post to the bare endpoint; it is rejected here first.
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.GaldaLia.TestConnectionToken);

                    //=============================== Json Send Data ==============================
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id",Current.UserId),
                        new KeyValuePair<string, string>("type", type),
                        new KeyValuePair<string, string>("id", movieId),
                        new KeyValuePair<string, string>("comment_id", commentId),
                    });

                    //==============================
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ConfigWoWonder.Server_Api_Movies + Current.AccessToken, formContent), 4);

                    //==============================
                    string respond = await response.Content.ReadAsStringAsync();
                    // Success is judged by the status field inside the JSON body, not by the HTTP
                    // status code of the response, which this method does not inspect.
                    var respondObject = JsonConvert.DeserializeObject<MessageObject>(respond);
                    if (respondObject != null && respondObject.Status == 200) // Do something 
                    {
                        return (200, respondObject);
                    }

                    // Reached when the body parsed but its status is not 200, or when it parsed to
                    // null; the same text is parsed again as an ErrorObject, which may itself be
                    // null, and that result is returned as is.
                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, errorObject);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResult(e);
                    // The returned string is the exception message prefixed with "Error in :  ",
                    // so callers can tell this case from the others by the 404 code and by the
                    // payload being a string.
                    return (404, "Error in :  " + e.Message);
                }
            }

            /// <summary>
            /// Like movie comment 
            /// </summary>
            /// <param name="movieId"> movie identifier which you want to like comment from</param>
            /// <param name="commentId"> comment identifier which you want to like </param>
            /// <param name="type"> like </param>
            public static async Task<(int apiStatus, dynamic respond)> LikeUnLikeCommentAsync(string movieId, string commentId, string type = "like")
            {
                try
                {
                    // ---------------- Don't Edit This ------------
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.GaldaLia.TestConnection);
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.GaldaLia.TestConnectionToken);

                    //=============================== Json Send Data ==============================
                    var formContent = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>()
                    {
                        new KeyValuePair<string, string>("user_id",Current.UserId),
                        new KeyValuePair<string, string>("id", movieId),
                        new KeyValuePair<string, string>("comment_id", commentId),
                        new KeyValuePair<string, string>("type", type),
                        new KeyValuePair<string, string>("dislike", "false")
                    });

                    //==============================
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ConfigWoWonder.Server_Api_Movies + Current.AccessToken, formContent), 4);

                    //==============================
                    string respond = await response.Content.ReadAsStringAsync();
                    // Unlike the delete call, a successful like is parsed as TypeCodeObject, so a
                    // caller casting the 200 payload must expect that type here.
                    var respondObject = JsonConvert.DeserializeObject<TypeCodeObject>(respond);
                    if (respondObject != null && respondObject.Status == 200) // Do something 
                    {
                        return (200, respondObject);
                    }

                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, errorObject);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResult(e);
                    return (404, "Error in :  " + e.Message);
                }
            }

            /// <summary>
            /// Dislike movie comment 
            /// </summary>
            /// <param name="movieId"> movie identifier which you want to Dislike comment from</param>
            /// <param name="commentId"> comment identifier which you want to Dislike </param>
            /// <param name="type"> dislike </param>
            public static async Task<(int apiStatus, dynamic respond)> DisLikeUnDisLikeCommentAsync(string movieId, string commentId, string type = "dislike")
            {
                try
                {
                    // ---------------- Don't Edit This ------------
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.GaldaLia.TestConnection);
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.GaldaLia.TestConnectionToken);

                    //=============================== Json Send Data ==============================
                    var formContent = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>()
                    {
                        new KeyValuePair<string, string>("user_id",Current.UserId),
                        new KeyValuePair<string, string>("id",movieId),
                        new KeyValuePair<string, string>("comment_id",commentId),
                        new KeyValuePair<string, string>("type",type),
                        new KeyValuePair<string, string>("like","false")
                    });

                    //==============================
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ConfigWoWonder.Server_Api_Movies + Current.AccessToken, formContent), 4);

                    //==============================
                    string respond = await response.Content.ReadAsStringAsync();
                    var respondObject = JsonConvert.DeserializeObject<TypeCodeObject>(respond);
                    if (respondObject != null && respondObject.Status == 200) // Do something 
                    {
                        return (200, respondObject);
                    }

                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, errorObject);
                }
                catch (Exception e)
                {
                    // Errors are reported through the shared reporter before the 404 tuple is
                    // built, so a failure is both reported and returned.
                    Methods.DisplayReportResult(e);
                    return (404, "Error in :  " + e.Message);
                }
            }
        }
    }
}
