/*
 * Wraps five HTTP form posts for gifts, family requests and friend lists, each returning a tuple
 * of a status code and a payload object that the caller must cast according to the code. Every
 * method first checks that Methods.State is initialized and that
 * InitializeWoWonder.Instance.Q(DE.Js) is non-empty, throwing a localized message otherwise, so
 * both must be set up before any call. Requests go through the shared HttpClientHelper.Client, and
 * the reply body is parsed with Newtonsoft.Json into either a success type or ErrorObject. Any
 * exception, including the guard throws, is reported through AppTools.Methods.DisplayReportResult
 * and turned into an error code with the exception message as the payload.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using AppCore;
using Newtonsoft.Json;
using static GaldaLia.Classes.Global.GlobalVariables;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Global
        {
            /// <summary>
            /// Posts a send_gift request for idGift to userId; returns (200, MessageObject) when
            /// the parsed Status is 200, (400, ErrorObject) otherwise, and (404, message string) on
            /// any exception.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> SendGiftAsync(string userId, string idGift)
            {
                try
                {
                    // Throwing here rather than returning sends the login-required text through
                    // the same catch block, so callers receive it as (404, text).
                    if (Methods.State.IsInitialized == false)
                        throw new Exception(InitializeWoWonder.Instance.BinaryD(Resource.String.Lbl_Login_required));
                    
                    if (string.IsNullOrEmpty(InitializeWoWonder.Instance.Q(DE.Js)))
                        throw new Exception(InitializeWoWonder.Instance.BinaryD(Resource.String.Lbl_YourSessionHasExpired));  
                    
                    // The access token is appended to the URL rather than sent as a form field.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("server_key", InitializeWoWonder.Instance.A(DE.Js)),
                        new KeyValuePair<string, string>("type", "send_gift"),
                        new KeyValuePair<string, string>("gift_id", idGift),
                        new KeyValuePair<string, string>("user_id", userId),
                    });
                    // The HTTP status code of the response is not checked; only the Status field
                    // in the JSON decides success, so a non-2xx reply with a parseable body takes
                    // the same path.
                    var response = await HttpClientHelper.Client.PostAsync(WoWonder_Endpoints.SendGift_Api_Url + Current.AccessToken, formContent);
                    var json = await response.Content.ReadAsStringAsync();
                    // Malformed JSON makes DeserializeObject throw, which lands in the catch and
                    // yields 404, while an empty body gives null and falls through to the error
                    // parse.
                    var dataObject = JsonConvert.DeserializeObject<GaldaLia.Classes.Global.MessageObject>(json);
                    if (dataObject != null && dataObject.Status == 200)
                        return (200, dataObject);
                     
                    // The same text is parsed a second time as ErrorObject; the result can be null
                    // when the body was empty, so callers should check it before use.
                    var error = JsonConvert.DeserializeObject<GaldaLia.Classes.Global.ErrorObject>(json);
                    return (400, error);
                }
                catch (Exception e)
                {
                    // The exception is reported before returning, so failures are surfaced even
                    // when the caller ignores the tuple.
                    AppTools.Methods.DisplayReportResult(e);
                    return (404, e.Message);
                }
            }

            /// <summary>
            /// Requests a page of gifts, with limit defaulting to 50 and offset to 0, both passed
            /// as strings; success yields (200, GiftObject), with the same 400 and 404 fallbacks as
            /// SendGiftAsync.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> FetchGiftAsync(string limit = "50", string offset = "0")
            {
                try
                {
                    if (Methods.State.IsInitialized == false)
                        throw new Exception(InitializeWoWonder.Instance.BinaryD(Resource.String.Lbl_Login_required));
                    
                    if (string.IsNullOrEmpty(InitializeWoWonder.Instance.Q(DE.Js)))
                        throw new Exception(InitializeWoWonder.Instance.BinaryD(Resource.String.Lbl_YourSessionHasExpired));
 
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("server_key", InitializeWoWonder.Instance.A(DE.Js)),
                        new KeyValuePair<string, string>("type", "get_gifts"),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("post_id", offset),
                    });
                    // Posts to the same URL as SendGiftAsync; only the form fields differ between
                    // the two requests.
                    var response = await HttpClientHelper.Client.PostAsync(WoWonder_Endpoints.SendGift_Api_Url + Current.AccessToken, formContent);
                    var json = await response.Content.ReadAsStringAsync();
                    var dataObject = JsonConvert.DeserializeObject<GaldaLia.Classes.Global.GiftObject>(json);
                    if (dataObject != null && dataObject.Status == 200)
                        return (200, dataObject);
                     
                    var error = JsonConvert.DeserializeObject<GaldaLia.Classes.Global.ErrorObject>(json);
                    return (400, error);
                }
                catch (Exception e)
                {
                    AppTools.Methods.DisplayReportResult(e);
                    return (404, e.Message);
                }
            }

            /// <summary>
            /// Sends the caller's type value unchanged, together with userId; returns (200,
            /// MessageObject), (400, ErrorObject) or (404, message string) on an exception.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> AddToFamilyAsync(string userId, string type)
            {
                try
                {
                    if (Methods.State.IsInitialized == false)
                        throw new Exception(InitializeWoWonder.Instance.BinaryD(Resource.String.Lbl_Login_required));
                    
                    if (string.IsNullOrEmpty(InitializeWoWonder.Instance.Q(DE.Js)))
                        throw new Exception(InitializeWoWonder.Instance.BinaryD(Resource.String.Lbl_YourSessionHasExpired));
 
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("server_key", InitializeWoWonder.Instance.A(DE.Js)),
                        new KeyValuePair<string, string>("type", type),
                        new KeyValuePair<string, string>("user_id", userId),
                    });
                    // Uses SendGift_Api_Url like the gift methods, with the token appended.
                    var response = await HttpClientHelper.Client.PostAsync(WoWonder_Endpoints.SendGift_Api_Url + Current.AccessToken, formContent);
                    var json = await response.Content.ReadAsStringAsync();
                    var dataObject = JsonConvert.DeserializeObject<GaldaLia.Classes.Global.MessageObject>(json);
                    if (dataObject != null && dataObject.Status == 200)
                        return (200, dataObject);
                     
                    var error = JsonConvert.DeserializeObject<GaldaLia.Classes.Global.ErrorObject>(json);
                    return (400, error);
                }
                catch (Exception e)
                {
                    AppTools.Methods.DisplayReportResult(e);
                    return (404, e.Message);
                }
            }
             
            /// <summary>
            /// Fetches follower and following data for userId, using one limit but a separate
            /// offset for each list so the two can be paged independently; the defaults request
            /// both lists from the start, 35 per page.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> GetFriendsAsync(string userId, string fetch = "followers,following", string limit = "35", string followingOffset = "0", string followersOffset = "0")
            {
                try
                { 
                    if (Methods.State.IsInitialized == false)
                        throw new Exception(InitializeWoWonder.Instance.BinaryD(Resource.String.Lbl_Login_required));
                    
                    if (string.IsNullOrEmpty(InitializeWoWonder.Instance.Q(DE.Js)))
                        throw new Exception(InitializeWoWonder.Instance.BinaryD(Resource.String.Lbl_YourSessionHasExpired));
                  
                    // All parameters are sent as given, so an empty fetch or offset string is
                    // forwarded unchanged.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("server_key", InitializeWoWonder.Instance.A(DE.Js)),
                        new KeyValuePair<string, string>("user_id", userId),
                        new KeyValuePair<string, string>("fetch", fetch),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("following_offset", followingOffset),
                        new KeyValuePair<string, string>("followers_offset", followersOffset),
                    });

                    // Unlike the other methods, this one does not parse the response itself; it
                    // hands the response to HttpClientHelper.ReadFriendsAsync and returns that
                    // tuple as is.
                    var task = await HttpClientHelper.Client.PostAsync(WoWonder_Endpoints.GetFriends_Api_Url + Current.AccessToken, formContent);
                    // Running ReadFriendsAsync via Task.Run and awaiting it yields the tuple it
                    // produces, and any exception it raises is rethrown by the await and caught
                    // below.
                    return await Task.Run(() => HttpClientHelper.ReadFriendsAsync(task));
                }
                catch (Exception e)
                {
                    AppTools.Methods.DisplayReportResult(e);
                    return (404, e.Message);
                }
            }
             

            /// <summary>
            /// Loads the contacts of userProfileId for userId, paged by offset, which is empty by
            /// default; success yields (200, UserContactsObject).
            /// </summary>
            public static async Task<(int apiStatus, object respond)> GetUsersFriendsAsync(string userId, string userProfileId, string offset = "")
            {
                try
                {
                    if (Methods.State.IsInitialized == false)
                        throw new Exception(InitializeWoWonder.Instance.BinaryD(Resource.String.Lbl_Login_required));
                    
                    if (string.IsNullOrEmpty(InitializeWoWonder.Instance.Q(DE.Js)))
                        throw new Exception(InitializeWoWonder.Instance.BinaryD(Resource.String.Lbl_YourSessionHasExpired));
                    
                    // This request carries no server_key field; the access token travels in the
                    // form body as access_token, and get_type is fixed to get_contacts.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", userId),
                        new KeyValuePair<string, string>("user_profile_id", userProfileId),
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("offset", offset),
                        new KeyValuePair<string, string>("get_type", "get_contacts"),
                    });
                    // Because the token is in the body, the endpoint URL is used with nothing
                    // appended.
                    var response = await HttpClientHelper.Client.PostAsync(WoWonder_Endpoints.GetUserContacts_Api_Url, formContent);
                    var json = await response.Content.ReadAsStringAsync();
                    var dataObject = JsonConvert.DeserializeObject<GaldaLia.Classes.User.UserContactsObject>(json);
                    // Success again depends only on the JSON Status being 200, not on the HTTP
                    // status of the reply.
                    if (dataObject != null && dataObject.Status == 200)
                        return (200, dataObject);
                     
                    var error = JsonConvert.DeserializeObject<GaldaLia.Classes.Global.ErrorObject>(json);
                    return (404, error);
                }
                catch (Exception e)
                {
                    AppTools.Methods.DisplayReportResult(e);
                    return (400, e.Message);
                }
            }
        }
    }
}
