/*
 * Wraps five page-management server calls as async methods that each return a status code paired
 * with a payload: listing users who are not yet page members, deleting a page, adding a user,
 * promoting a member to admin, and fetching the caller's own pages. Each method first checks
 * network connectivity and a value read through DServer.Q. When either check fails, it throws into
 * its own catch. Otherwise it posts a URL-encoded form to an endpoint URL made from an Api
 * constant followed by Current.AccessToken. Results come back as (200, typed object), (400,
 * ErrorObject) when the body's Status is not 200, or (404, message string) for anything thrown.
 * The methods keep no state of their own and need no particular call order among themselves.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Page;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Page
        {
            /// <summary>
            /// Asks the server for users who are not yet members of the page identified by pageId;
            /// a successful payload is a GetPageMembersObject.
            /// </summary>
            public static async Task<(int, object)> GetNotInPageMembersAsync(string pageId)
            {
                //404  Error 
                //200  Success
                try
                {
                    // Both precondition failures throw on purpose, so control reaches the catch
                    // below and becomes a 404 result instead of an exception escaping to the
                    // caller.
                    if (!Methods.Network.IsConnected) throw new Exception(InitializeWoWonder.DServer.BinaryD(""));
                    if (string.IsNullOrEmpty(InitializeWoWonder.DServer.Q(AppCore.DE.Js))) throw new Exception(InitializeWoWonder.DServer.BinaryD(""));

                    //Sent data api
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", InitializeWoWonder.DServer.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("page_id", pageId),
                    });

                    // The lambda creates a new PostAsync call each time the helper invokes it, so
                    // any repeated attempt sends a fresh request. The access token is appended to
                    // the endpoint URL rather than sent as a form field.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeBriteRio.Api.GetNotInPageMembers + Current.AccessToken, formContent), 4);
                    var responseData = await response.Content.ReadAsStringAsync();

                    // Success is decided by the JSON Status field, not the HTTP status code, which
                    // is never inspected here. An HTTP 200 response whose body has Status 500
                    // still takes the error branch.
                    var data = JsonConvert.DeserializeObject<GetPageMembersObject>(responseData);
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }
                    else
                    {
                        // The same body is read again as an ErrorObject. If the body produced null
                        // above, this can also produce null, so a 400 result may carry a null
                        // payload. A body that is not valid JSON throws in the first deserialize
                        // and ends in the catch instead.
                        dynamic error = JsonConvert.DeserializeObject<ErrorObject>(responseData);
                        return (400, error);
                    }
                }
                catch (Exception e)
                {
                    // The exception and the fixed number are passed to the app's reporting routine
                    // before the 404 result is built.
                    Methods.DisplayReportResultTrack(e, "", "", 485);
                    // Concatenating with an empty string keeps the payload a string even when
                    // Message is null.
                    return (404, "" + e.Message);
                }
            }

            /// <summary>
            /// Sends the page id and the caller-supplied password to the delete endpoint; a
            /// successful payload is a MessageObject.
            /// </summary>
            public static async Task<(int, object)> DeletePageAsync(string pageId, string password)
            {
                //404  Error 
                //200  Success
                try
                {
                    if (!Methods.Network.IsConnected) throw new Exception(InitializeWoWonder.DServer.BinaryD(""));
                    if (string.IsNullOrEmpty(InitializeWoWonder.DServer.Q(AppCore.DE.Js))) throw new Exception(InitializeWoWonder.DServer.BinaryD(""));

                    //Sent data api
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("server_key", InitializeWoWonder.DServer.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("page_id", pageId),
                        new KeyValuePair<string, string>("password", password),
                    });

                    // Unlike the other methods in this file, this one sends the value from
                    // DServer.A under the server_key field rather than user_id.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeBriteRio.Api.DeletePage + Current.AccessToken, formContent), 4);
                    var responseData = await response.Content.ReadAsStringAsync();

                    var data = JsonConvert.DeserializeObject<MessageObject>(responseData);
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }
                    else
                    {
                        dynamic error = JsonConvert.DeserializeObject<ErrorObject>(responseData);
                        return (400, error);
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, "", "", 528);
                    return (404, "" + e.Message);
                }
            }

            /// <summary>
            /// Adds the user given by userId to the page, sending it as the user_page field; a
            /// successful payload is a MessageObject.
            /// </summary>
            public static async Task<(int, object)> PageAddAsync(string pageId, string userId)
            {
                //404  Error 
                //200  Success
                try
                {
                    if (!Methods.Network.IsConnected) throw new Exception(InitializeWoWonder.DServer.BinaryD(""));
                    if (string.IsNullOrEmpty(InitializeWoWonder.DServer.Q(AppCore.DE.Js))) throw new Exception(InitializeWoWonder.DServer.BinaryD(""));

                    //Sent data api
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", InitializeWoWonder.DServer.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("page_id", pageId),
                        new KeyValuePair<string, string>("user_page", userId),
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeBriteRio.Api.PageAdd + Current.AccessToken, formContent), 4);
                    var responseData = await response.Content.ReadAsStringAsync();

                    var data = JsonConvert.DeserializeObject<MessageObject>(responseData);
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }
                    else
                    {
                        dynamic error = JsonConvert.DeserializeObject<ErrorObject>(responseData);
                        return (400, error);
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, "", "", 571);
                    return (404, "" + e.Message);
                }
            }

            /// <summary>
            /// Makes the member given by userId an admin of pageId, sending it as member_id; a
            /// successful payload is a CodeObject.
            /// </summary>
            public static async Task<(int, object)> MakePageAdminAsync(string pageId, string userId)
            {
                //404  Error 
                //200  Success
                try
                {
                    if (!Methods.Network.IsConnected) throw new Exception(InitializeWoWonder.DServer.BinaryD(""));
                    if (string.IsNullOrEmpty(InitializeWoWonder.DServer.Q(AppCore.DE.Js))) throw new Exception(InitializeWoWonder.DServer.BinaryD(""));

                    //Sent data api
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", InitializeWoWonder.DServer.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("page_id", pageId),
                        new KeyValuePair<string, string>("member_id", userId),
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeBriteRio.Api.MakePageAdmin + Current.AccessToken, formContent), 4);
                    var responseData = await response.Content.ReadAsStringAsync();

                    // Only the Status of the CodeObject is checked here; the whole object is
                    // handed back so the caller can read its other fields.
                    var data = JsonConvert.DeserializeObject<CodeObject>(responseData);
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }
                    else
                    {
                        dynamic error = JsonConvert.DeserializeObject<ErrorObject>(responseData);
                        return (400, error);
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, "", "", 607);
                    return (404, "" + e.Message);
                }
            }

            /// <summary>
            /// Fetches the caller's own pages one slice at a time. Offset and limit are forwarded
            /// unchanged as strings, for example offset "0" and limit "10" for the first slice.
            /// </summary>
            public static async Task<(int, object)> GetMyPagesAsync(string offset, string limit)
            {
                //404  Error 
                //200  Success
                try
                {
                    if (!Methods.Network.IsConnected) throw new Exception(InitializeWoWonder.DServer.BinaryD(""));
                    if (string.IsNullOrEmpty(InitializeWoWonder.DServer.Q(AppCore.DE.Js))) throw new Exception(InitializeWoWonder.DServer.BinaryD(""));

                    //Sent data api
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", InitializeWoWonder.DServer.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("type", "my_pages"),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    });

                    // Shares the search endpoint with other page queries; the type field set to
                    // my_pages is what selects the caller's pages.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeBriteRio.Api.GetSearchPages + Current.AccessToken, formContent), 4);
                    // Reading and parsing the response is delegated to ReadPagesAsync, started
                    // through Task.Run, and its tuple is returned as it is. The status codes for
                    // this method therefore come from that helper, not from the 200/400 branch
                    // used by the other methods. Anything it throws surfaces through the await and
                    // lands in the catch below.
                    return await Task.Run(() => HttpClientHelper.ReadPagesAsync(response));
                }
                catch (Exception e)
                {
                    // Same reporting and 404 fallback as the other methods, with its own fixed
                    // number.
                    Methods.DisplayReportResultTrack(e, "", "", 642);
                    return (404, "" + e.Message);
                }
            }
        }
    }
}
