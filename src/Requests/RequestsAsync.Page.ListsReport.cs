/*
 * Wraps several page-related API calls in async methods that each return a (Code, Data) tuple.
 * Every method follows the same path: two guard checks, a URL-encoded form body, a POST through
 * HttpClientHelper.ExecuteWithRetryAsync to an InitializeWoWonder.ApiUrls entry with
 * Current.AccessToken appended, then parsing of the response. The list methods hand the response
 * to HttpClientHelper.ReadPagesAsync, and ReportPageAsync parses it itself. Any exception,
 * including the guard throws, is caught inside the method and comes back as code 404 with a
 * "Request Failed" message, so callers branch on Code and never need their own try/catch.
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
        public static partial class Page
        {
            /// <summary>
            /// Sends userId as the "fetch" field to the same GetPageData endpoint that
            /// GetPagesByCategoryAsync uses. Note the parameter order (offset before limit), which
            /// differs from the other paged methods here.
            /// </summary>
            public static async Task<(int Code, object Data)> GetLikedPagesAsync(string userId, string offset, string limit)
            {
                try
                {
                    // The guard throws instead of returning, so the catch below turns the failure
                    // into (404, "Request Failed ...") like any other error.
                    if (!Methods.State.IsInitialized)
                    {
                        throw new Exception(InitializeWoWonder.Core.BinaryD(""));
                    }

                    // A null or empty result from Q on AppCore.DE.Js stops the request before
                    // anything is sent. The same value passed to A becomes the "user_id" field
                    // below.
                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js)))
                    {
                        throw new Exception(InitializeWoWonder.Core.BinaryD(""));
                    }

                    var list = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("server_key", InitializeWoWonder.ServerKey),
                        new KeyValuePair<string, string>("fetch", userId),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    });

                    // The request is passed as a lambda, so the helper can call PostAsync again
                    // itself rather than receiving one already-started task. The 4 is the helper's
                    // count argument. The access token goes into the URL, not the form body.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ApiUrls.GetPageData + Current.AccessToken, list), 4);

                    // Task.Run with an async delegate unwraps the inner task, so the awaited value
                    // is the (Code, Data) tuple from ReadPagesAsync, returned as is.
                    var result = await Task.Run(() => HttpClientHelper.ReadPagesAsync(response));
                    return result;
                }
                catch (Exception e)
                {
                    // Reports the exception with this method's own fixed number, so each method's
                    // failures can be told apart in the report.
                    Methods.DisplayReportResultTrack(e, "App", "", 679);
                    return (404, "Request Failed " + e.Message);
                }
            }

            /// <summary>
            /// Unlike the other requests in this file, the form body here carries no "server_key"
            /// field. It sends only user_id, page_id and text.
            /// </summary>
            public static async Task<(int Code, object Data)> ReportPageAsync(string pageId, string text)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                    {
                        throw new Exception(InitializeWoWonder.Core.BinaryD(""));
                    }

                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js)))
                    {
                        throw new Exception(InitializeWoWonder.Core.BinaryD(""));
                    }

                    var list = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("page_id", pageId),
                        new KeyValuePair<string, string>("text", text),
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ApiUrls.ReportPage + Current.AccessToken, list), 4);

                    var result = await response.Content.ReadAsStringAsync();
                    // The body is read as a string first so that the same text can be parsed a
                    // second time as ErrorObject if the status check fails.
                    var data = JsonConvert.DeserializeObject<CodeObject>(result);

                    // The property pattern is false both for a null result and for any Status
                    // other than 200, so both cases reach the error branch.
                    if (data is {Status: 200})
                    {
                        // The initialization state is checked again after the response arrives. If
                        // it fails now, the throw overrides a successful reply and the caller gets
                        // 404, not 200.
                        if (!Methods.State.IsInitialized)
                        {
                            throw new Exception(InitializeWoWonder.Core.BinaryD(""));
                        }

                        return (200, data);
                    }
                    else
                    {
                        // The error branch always returns 400, whatever HTTP status the response
                        // had. The parsed error object is passed back as Data.
                        var error = JsonConvert.DeserializeObject<ErrorObject>(result);
                        return (400, error);
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, "App", "", 719);
                    return (404, "Request Failed " + e.Message);
                }
            }

            /// <summary>
            /// Takes no paging arguments and sends only user_id and server_key, so whatever the
            /// endpoint returns in one call is the whole result.
            /// </summary>
            public static async Task<(int Code,object Data)> GetBoostedPagesAsync()
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                    {
                        throw new Exception(InitializeWoWonder.Core.BinaryD(""));
                    }

                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js)))
                    {
                        throw new Exception(InitializeWoWonder.Core.BinaryD(""));
                    }

                    var list = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("server_key", InitializeWoWonder.ServerKey),
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ApiUrls.GetBoostedPages + Current.AccessToken, list), 4);

                    var result = await Task.Run(() => HttpClientHelper.ReadPagesAsync(response));
                    return result;
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, "App", "", 748);
                    return (404, "Request Failed " + e.Message);
                }
            }

            /// <summary>
            /// Parameters come as (limit, offset), the reverse of GetLikedPagesAsync. Callers
            /// passing values by position must match each signature.
            /// </summary>
            public static async Task<(int Code,object Data)> GetRecommendedPagesAsync(string limit, string offset)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                    {
                        throw new Exception(InitializeWoWonder.Core.BinaryD(""));
                    }

                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js)))
                    {
                        throw new Exception(InitializeWoWonder.Core.BinaryD(""));
                    }

                    var list = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("server_key", InitializeWoWonder.ServerKey),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ApiUrls.GetRecommendedPages + Current.AccessToken, list), 4);

                    var result = await Task.Run(() => HttpClientHelper.ReadPagesAsync(response));
                    return result;
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, "App", "", 777);
                    return (404, "Request Failed " + e.Message);
                }
            }

            /// <summary>
            /// Uses the same GetPageData endpoint as GetLikedPagesAsync but puts the category into
            /// an "id" field instead of "fetch".
            /// </summary>
            public static async Task<(int Code,object Data)> GetPagesByCategoryAsync(string category, string limit, string offset)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                    {
                        throw new Exception(InitializeWoWonder.Core.BinaryD(""));
                    }

                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js)))
                    {
                        throw new Exception(InitializeWoWonder.Core.BinaryD(""));
                    }

                    var list = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("server_key", InitializeWoWonder.ServerKey),
                        new KeyValuePair<string, string>("id",category),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ApiUrls.GetPageData + Current.AccessToken, list), 4);

                    // Same unwrapping as in the other list methods: the tuple from ReadPagesAsync
                    // is returned unchanged, so its Code and Data meaning is set by that helper,
                    // not here.
                    var result = await Task.Run(() => HttpClientHelper.ReadPagesAsync(response));
                    return result;
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, "App", "", 807);
                    return (404, "Request Failed " + e.Message);
                }
            }
        }
    }
}
