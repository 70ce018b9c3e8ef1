/*
 * Wraps several user-related server calls (fetching many users, answering follow requests, polling
 * general data, loading one profile, following a user) as async methods that share one pattern.
 * Each checks that Methods.State is initialized and an access token exists, then POSTs a form
 * carrying the server key to an endpoint URL that ends with the access token. The outcome becomes
 * a status tuple: 200 with the parsed object, 400 with a parsed error object, or 404 with a
 * message string when anything throws. Callers must check apiStatus before casting respond,
 * because its type depends on that code.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.User;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Global
        {
            public static async Task<(int apiStatus, object respond)> GetManyUsersDataAsync(string userId)
            {
                try
                {
                    // The guard throws instead of returning, so a missing initialization ends in
                    // the catch block and yields 404 with this configured message.
                    if (!Methods.State.IsInitialized)
                        throw new Exception(Current.ErrorMassageSslPinning);
                     
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(Current.ErrorMassageAccessToken);

                    // The server key goes in the form body, while the access token travels in the
                    // URL built below.
                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("server_key", Current.ServerKey),
                        new KeyValuePair<string, string>("user_id", userId),
                    });

                    // The URL is built by plain concatenation, so the token is appended with no
                    // separator added here.
                    var response = await HttpClientHelper.Client.PostAsync(WoWonderTools.GetApiLink(API_Request_Model.Get_Many_Users_Data) + Current.AccessToken, formContent);
                    var responseData = await response.Content.ReadAsStringAsync();
                    // The HTTP status code of the response is never inspected. Success depends
                    // only on the Status field in the JSON body, so a body with Status 200 counts
                    // as success whatever the transport code.
                    var data = JsonConvert.DeserializeObject<GetManyUsersDataObject>(responseData);
                    if (data != null && data.Status == 200)
                        return (200, data);

                    // The same body is parsed a second time as an error shape. respond can be null
                    // here if the body yields no object, so a 400 result does not guarantee a
                    // usable error.
                    var error = JsonConvert.DeserializeObject<GaldaLia.Classes.Global.ErrorObject>(responseData);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, "GetManyUsersDataAsync", "RequestsAsync");
                    // Here 404 marks a local failure, such as a thrown guard, a network error or
                    // bad JSON, not a server 404. The message is prefixed with an endpoint label
                    // to identify which call failed.
                    return (404, "Users/Get_Many_Users_Data" + "  Error Code: " + e.Message);
                }
            }

            public static async Task<(int apiStatus, object respond)> FollowRequestActionAsync(string userId, bool requestAction)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(Current.ErrorMassageSslPinning);

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(Current.ErrorMassageAccessToken);

                    // The bool maps to the form value the endpoint expects: true sends "accept"
                    // and false sends "decline".
                    string action = requestAction ? "accept" : "decline";

                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("server_key", Current.ServerKey),
                        new KeyValuePair<string, string>("request_user_id", userId),
                        new KeyValuePair<string, string>("action", action),
                    });

                    var response = await HttpClientHelper.Client.PostAsync(WoWonderTools.GetApiLink(API_Request_Model.Follow_Request) + Current.AccessToken, formContent);
                    var responseData = await response.Content.ReadAsStringAsync();
                    // Success parses into MessageObject rather than a user type, since the reply
                    // only acknowledges the action.
                    var data = JsonConvert.DeserializeObject<GaldaLia.Classes.Global.MessageObject>(responseData);
                    if (data != null && data.Status == 200)
                        return (200, data);

                    var error = JsonConvert.DeserializeObject<GaldaLia.Classes.Global.ErrorObject>(responseData);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, "FollowRequestActionAsync", "RequestsAsync");
                    return (404, "Users/Follow_Request" + "  Error Code: " + e.Message);
                }
            }

            /// <summary>
            /// fetch is a comma-separated list of sections to return, and offset is passed through
            /// as a string, defaulting to "0".
            /// </summary>
            public static async Task<(int apiStatus, object respond)> GetGeneralDataAsync(bool seen, bool onlineEnabled = true, string offset = "0", string fetch = "notifications,announcement,friend_requests,pro_users,promoted_pages,trending_hashtag,count_new_messages,group_chat_requests")
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(Current.ErrorMassageSslPinning);

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(Current.ErrorMassageAccessToken);

                    // A List is used instead of an array so the optional status pair can be
                    // appended afterwards.
                    var itemFormEncodedContent = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("server_key", Current.ServerKey),
                        new KeyValuePair<string, string>("fetch", fetch),
                        new KeyValuePair<string, string>("offset", offset)
                    };

                    // With onlineEnabled false, the status field is omitted entirely; no offline
                    // value is sent in its place.
                    if (onlineEnabled)
                        itemFormEncodedContent.Add(new KeyValuePair<string, string>("status", "online"));

                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(itemFormEncodedContent);
                    // Both branches post the same form to the same endpoint. seen=true only
                    // appends "&seen_list=1" after the token, adding one more query parameter.
                    HttpResponseMessage response = seen
                        ? await HttpClientHelper.Client.PostAsync(WoWonderTools.GetApiLink(API_Request_Model.Get_Notifications) + Current.AccessToken + "&seen_list=1", formContent)
                        : await HttpClientHelper.Client.PostAsync(WoWonderTools.GetApiLink(API_Request_Model.Get_Notifications) + Current.AccessToken, formContent);

                    // Parsing is delegated to HttpClientHelper.ReadGeneralDataAsync, run through
                    // Task.Run and unwrapped by the await. The tuple it returns is passed back
                    // unchanged, so the status codes come from that helper rather than the 200/400
                    // logic used elsewhere here.
                    return await Task.Run(() => HttpClientHelper.ReadGeneralDataAsync(response));
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, "GetGeneralDataAsync", "RequestsAsync");
                    return (404, "Users/Get_Notifications" + "  Error Code: " + e.Message);
                }
            }

            /// <summary>
            /// The default fetch asks for the profile together with its follower, following, page,
            /// group and family lists in one request.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> GetUserDataAsync(string userId, string fetch = "user_data,followers,following,liked_pages,joined_groups,family")
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(Current.ErrorMassageSslPinning);

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(Current.ErrorMassageAccessToken);

                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("server_key", Current.ServerKey),
                        new KeyValuePair<string, string>("fetch", fetch),
                        new KeyValuePair<string, string>("user_id", userId),
                    });

                    HttpResponseMessage response = await HttpClientHelper.Client.PostAsync(WoWonderTools.GetApiLink(API_Request_Model.Get_User_Data) + Current.AccessToken, formContent);
                    // As in GetGeneralDataAsync, the raw response goes to a helper reader, and its
                    // tuple is returned as-is.
                    return await Task.Run(() => HttpClientHelper.ReadUserDataAsync(response));
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, "GetUserDataAsync", "RequestsAsync");
                    return (404, "Users/Get_User_Data" + "  Error Code: " + e.Message);
                }
            }

            public static async Task<(int apiStatus, object respond)> FollowUserAsync(string userId)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(Current.ErrorMassageSslPinning);

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(Current.ErrorMassageAccessToken);

                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("server_key", Current.ServerKey),
                        new KeyValuePair<string, string>("user_id", userId)
                    });

                    var response = await HttpClientHelper.Client.PostAsync(WoWonderTools.GetApiLink(API_Request_Model.Follow_User) + Current.AccessToken, formContent);
                    var responseData = await response.Content.ReadAsStringAsync();
                    // Success parses into FollowUserObject. Failure falls through to the shared
                    // error parsing below, giving 400.
                    var data = JsonConvert.DeserializeObject<FollowUserObject>(responseData);
                    if (data != null && data.Status == 200)
                        return (200, data);

                    var error = JsonConvert.DeserializeObject<GaldaLia.Classes.Global.ErrorObject>(responseData);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, "FollowUserAsync", "RequestsAsync");
                    // Any exception collapses into a 404 string like "Users/Follow_User  Error
                    // Code: " followed by the exception message, after being reported through
                    // DisplayReportResultTrack.
                    return (404, "Users/Follow_User" + "  Error Code: " + e.Message);
                }
            }
        }
    }
}
