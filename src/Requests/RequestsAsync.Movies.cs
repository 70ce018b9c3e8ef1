/*
 * Sends movie-related requests to the server: listing movies, reading comments and replies, and
 * posting comments and replies. Each method runs the same steps in order: two guard checks that
 * throw before any network call, a URL-encoded form whose first field is user_id, a POST through
 * HttpClientHelper with the access token appended to the endpoint URL, and JSON parsing of the
 * reply. Results come back as an (int, object) tuple: 200 with the typed result, 400 with an
 * ErrorObject, or 404 with an "Error Message: " string when anything throws, so callers must check
 * the code before casting the object.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Movies;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Movies
        {
            /// <summary>
            /// Every parameter defaults to an empty string, and an empty value is still sent as a
            /// form field rather than left out, so the server receives all five keys on each call.
            /// This method alone posts to APiUrl; the other four use APiUrlV2.
            /// </summary>
            public static async Task<(int, object)> GetMoviesAsync(string limit = "", string offset = "", string p2 = "", string genre = "", string country = "")
            {
                try
                {
                    // Both guards throw inside the try, so a failed check never reaches the caller
                    // as an exception: it ends in the catch block and returns code 404, and no
                    // request is sent.
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.Core.BinaryD(""));
                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.Core.BinaryD(""));

                    // The trailing ! only suppresses the nullable warning and does not change the
                    // array.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                        new KeyValuePair<string, string>("p2", p2),
                        new KeyValuePair<string, string>("genre", genre),
                        new KeyValuePair<string, string>("country", country),
                    }!);
                    // The POST is passed as a lambda so HttpClientHelper starts the call itself,
                    // and may start it more than once; the second argument, 4, is handed to that
                    // helper as is. The URL is the endpoint with Current.AccessToken appended
                    // directly, with no separator added here.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Api.APiUrl + Current.AccessToken, formContent), 4);
                    var responseString = await response.Content.ReadAsStringAsync();

                    // The HTTP status code of the response is never checked; success is decided
                    // only by the Status field in the JSON body. A body that is not valid JSON
                    // makes DeserializeObject throw, which leads to the 404 result.
                    var data = JsonConvert.DeserializeObject<GetMoviesObject>(responseString);
                    if (data != null && data.Status == 200) return (200, data);

                    // Reached when the body parsed to null or its Status was anything other than
                    // 200, for example 400 or 500; the same body is then read again as an
                    // ErrorObject and returned under code 400, even if that parse also yields
                    // null.
                    var error = JsonConvert.DeserializeObject<ErrorObject>(responseString);
                    return (400, error);
                }
                catch (Exception e)
                {
                    // The exception is passed to Methods.DisplayReportResultTrack before
                    // returning, so failures are reported as well as returned.
                    Methods.DisplayReportResultTrack(e);
                    // Here 404 is not an HTTP status: it marks any exception caught in this
                    // method, including guard failures, network errors and JSON errors, and the
                    // object is a plain string, not an ErrorObject.
                    return (404, "Error Message: " + e.Message);
                }
            }

            /// <summary>
            /// Comment pages are fetched with action "get-comments"; limit and offset are sent as
            /// given, so paging is left to the caller and the server.
            /// </summary>
            public static async Task<(int, object)> GetCommentsAsync(string movieId, string limit, string offset)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.Core.BinaryD(""));
                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.Core.BinaryD(""));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("action", "get-comments"),
                        new KeyValuePair<string, string>("movie_id", movieId),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    }!);
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Api.APiUrlV2 + Current.AccessToken, formContent), 4);
                    var responseString = await response.Content.ReadAsStringAsync();

                    // The result is read as GetCommentsMoviesObject, the same type the reply and
                    // create methods below use.
                    var data = JsonConvert.DeserializeObject<GetCommentsMoviesObject>(responseString);
                    if (data != null && data.Status == 200) return (200, data);

                    var error = JsonConvert.DeserializeObject<ErrorObject>(responseString);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Error Message: " + e.Message);
                }
            }

            /// <summary>
            /// Replies are selected by commentId alone with action "get-replies"; no movie id is
            /// sent, unlike in CreateReplyAsync.
            /// </summary>
            public static async Task<(int, object)> GetReplyAsync(string commentId, string limit, string offset)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.Core.BinaryD(""));
                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.Core.BinaryD(""));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("action", "get-replies"),
                        new KeyValuePair<string, string>("comment_id", commentId),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    }!);
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Api.APiUrlV2 + Current.AccessToken, formContent), 4);
                    var responseString = await response.Content.ReadAsStringAsync();

                    var data = JsonConvert.DeserializeObject<GetCommentsMoviesObject>(responseString);
                    if (data != null && data.Status == 200) return (200, data);

                    var error = JsonConvert.DeserializeObject<ErrorObject>(responseString);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Error Message: " + e.Message);
                }
            }

            /// <summary>
            /// Posts a new comment with action "create-comment"; unlike the read methods it sends
            /// no limit or offset, and a 200 result is still parsed as GetCommentsMoviesObject.
            /// </summary>
            public static async Task<(int, object)> CreateCommentsAsync(string movieId, string text)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.Core.BinaryD(""));
                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.Core.BinaryD(""));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("action", "create-comment"),
                        new KeyValuePair<string, string>("movie_id", movieId),
                        new KeyValuePair<string, string>("text", text),
                    }!);
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Api.APiUrlV2 + Current.AccessToken, formContent), 4);
                    var responseString = await response.Content.ReadAsStringAsync();

                    var data = JsonConvert.DeserializeObject<GetCommentsMoviesObject>(responseString);
                    if (data != null && data.Status == 200) return (200, data);

                    var error = JsonConvert.DeserializeObject<ErrorObject>(responseString);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Error Message: " + e.Message);
                }
            }

            /// <summary>
            /// Sends both movieId and commentId with action "create-reply", so the server gets the
            /// parent comment and its movie together; guards, result codes and error handling match
            /// the other four methods.
            /// </summary>
            public static async Task<(int, object)> CreateReplyAsync(string movieId, string commentId, string text)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.Core.BinaryD(""));
                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.Core.BinaryD(""));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("action", "create-reply"),
                        new KeyValuePair<string, string>("movie_id", movieId),
                        new KeyValuePair<string, string>("comment_id", commentId),
                        new KeyValuePair<string, string>("text", text),
                    }!);
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Api.APiUrlV2 + Current.AccessToken, formContent), 4);
                    var responseString = await response.Content.ReadAsStringAsync();

                    var data = JsonConvert.DeserializeObject<GetCommentsMoviesObject>(responseString);
                    if (data != null && data.Status == 200) return (200, data);

                    var error = JsonConvert.DeserializeObject<ErrorObject>(responseString);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Error Message: " + e.Message);
                }
            }
        }
    }
}
