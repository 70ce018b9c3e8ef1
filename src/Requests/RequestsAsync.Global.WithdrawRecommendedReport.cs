/*
 * Four Global API calls (withdrawal request, recommended users, user data by username, user
 * report) that all follow one sequence. Each checks connectivity and the access token, posts a
 * form-urlencoded body that starts with that token, reads the reply as a string and parses it with
 * Newtonsoft. The outcome is told by the tuple code: 200 with the typed object, 400 with an
 * ErrorObject, or 404 with a message string after any exception. Callers must read apiStatus
 * before casting respond.
 */
using AppCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.User;
using static GaldaLia.InitializeBriteRio;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Global
        {
            //API Send Withdrawal Request
            public static async Task<(int apiStatus, object respond)> WithdrawAsync(Dictionary<string, string> dict)
            {
                // No exception leaves this method: each failure below ends in the catch and
                // becomes (404, message).
                try
                {
                    // The connectivity check runs before any token or HTTP work, so offline calls
                    // fail fast with the localized No_Internet text.
                    if (!Methods.Network.IsConnected)
                        throw new Exception(AppTools.GetLanguageValue("No_Internet"));

                    var access = Current.AccessToken;
                    // A missing or empty token stops the call here, before anything is sent.
                    if (string.IsNullOrEmpty(access.OrEmpty()))
                        throw new Exception(AppTools.GetLanguageValue("No_access_token"));

                    // The access_token pair is added first, so it leads the encoded body, ahead of
                    // the caller's fields.
                    var postData = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("access_token", access.OrEmpty())
                    };
                    // Caller pairs are appended in dictionary order. A caller key named
                    // access_token would be sent as a second pair beside the one above, and a null
                    // dict throws here and ends as 404.
                    postData.AddRange(dict.Select(p0 => new KeyValuePair<string, string>(p0.Key, p0.Value)));

                    var formContent = new FormUrlEncodedContent(postData);
                    // The token is sent twice: in the form body and appended straight onto the end
                    // of the endpoint path.
                    var response = await HttpClientHelper.Client.PostAsync(WebsiteUrl + API.v1 + Path.GlobalPath.Wallet.WithdrawalRequest + Current.AccessToken, formContent);
                    // The HTTP status code is never read; success is judged only from the Status
                    // field inside the JSON body.
                    string respond = await response.Content.ReadAsStringAsync();

                    //Here i am using Newtonsoft as Json serializer Newtonsoft.Json.JsonConvert.DeserializeObject

                    MessageObject objectResult = JsonConvert.DeserializeObject<MessageObject>(respond);
                    // The null guard covers a body that parses to null; malformed JSON throws
                    // instead and ends as 404.
                    if (objectResult != null && objectResult.Status == 200)
                    {
                        // Connectivity is checked again after a good reply, so losing the network
                        // at this point discards the result and returns 404 with No_Internet.
                        if (!Methods.Network.IsConnected)
                            throw new Exception(AppTools.GetLanguageValue("No_Internet"));

                        return (200, objectResult);
                    }

                    // The same body is parsed a second time as ErrorObject, so any reply without
                    // Status 200, including a 200 HTTP reply with another Status, reaches the
                    // caller as 400.
                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, errorObject);
                }
                catch (Exception e)
                {
                    // Every caught exception is passed to the tracker before it is turned into a
                    // return value.
                    Methods.DisplayReportResultTrack(e);
                    // Here the message is returned bare, while the other three methods prefix it
                    // with "Error: ".
                    return (404, e.Message);
                }
            }

            //API Get Recommended Users
            public static async Task<(int apiStatus, object respond)> GetRecommendedUsersAsync(string limit, string offset)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(AppTools.GetLanguageValue("No_Internet"));

                    var access = Current.AccessToken;
                    if (string.IsNullOrEmpty(access.OrEmpty()))
                        throw new Exception(AppTools.GetLanguageValue("No_access_token"));

                    // The fixed type random_users selects this query on the shared GetUserData
                    // endpoint. limit and offset go through as given, e.g. "10" and "0" for the
                    // first ten.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", access.OrEmpty()),
                        new KeyValuePair<string, string>("type", "random_users"),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset)
                    });
                    // Same endpoint path as GetUserDataByUsernameAsync; only the form's type field
                    // tells the two requests apart.
                    var response = await HttpClientHelper.Client.PostAsync(WebsiteUrl + API.v1 + Path.GlobalPath.User.GetUserData + Current.AccessToken, formContent);
                    string respond = await response.Content.ReadAsStringAsync();

                    //Here i am using Newtonsoft as Json serializer Newtonsoft.Json.JsonConvert.DeserializeObject

                    ListUsersObject objectResult = JsonConvert.DeserializeObject<ListUsersObject>(respond);
                    // The null-conditional form gives the same result as the explicit null check
                    // in the other methods: a null object yields null, which is not 200.
                    if (objectResult?.Status == 200)
                    {
                        if (!Methods.Network.IsConnected)
                            throw new Exception(AppTools.GetLanguageValue("No_Internet"));

                        return (200, objectResult);
                    }

                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, errorObject);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    // The "Error: " prefix is part of the returned string, so callers showing it
                    // get the text with the prefix included.
                    return (404, "Error: " + e.Message);
                }
            }

            //API Get User Data By Username
            public static async Task<(int apiStatus, object respond)> GetUserDataByUsernameAsync(string username)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(AppTools.GetLanguageValue("No_Internet"));

                    var access = Current.AccessToken;
                    if (string.IsNullOrEmpty(access.OrEmpty()))
                        throw new Exception(AppTools.GetLanguageValue("No_access_token"));

                    // The username travels in the fetch field with type get_user_data, on the same
                    // endpoint used for recommended users.
                    var formContent = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("access_token", access.OrEmpty()),
                        new KeyValuePair<string, string>("type", "get_user_data"),
                        new KeyValuePair<string, string>("fetch", username),
                    });
                    var response = await HttpClientHelper.Client.PostAsync(WebsiteUrl + API.v1 + Path.GlobalPath.User.GetUserData + Current.AccessToken, formContent);
                    string respond = await response.Content.ReadAsStringAsync();

                    //Here i am using Newtonsoft as Json serializer Newtonsoft.Json.JsonConvert.DeserializeObject

                    GetUserDataByUsernameObject objectResult = JsonConvert.DeserializeObject<GetUserDataByUsernameObject>(respond);
                    // Only a parsed GetUserDataByUsernameObject whose Status is 200 counts as
                    // success; any other reply falls through to the ErrorObject parse.
                    if (objectResult != null && objectResult.Status == 200)
                    {
                        if (!Methods.Network.IsConnected)
                            throw new Exception(AppTools.GetLanguageValue("No_Internet"));

                        return (200, objectResult);
                    }

                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, errorObject);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Error: " + e.Message);
                }
            }

            //API Set Report User
            public static async Task<(int apiStatus, object respond)> ReportUserAsync(string userId, string text)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(AppTools.GetLanguageValue("No_Internet"));

                    var access = Current.AccessToken;
                    if (string.IsNullOrEmpty(access.OrEmpty()))
                        throw new Exception(AppTools.GetLanguageValue("No_access_token"));

                    // The reported user's id and the report text are sent as given, with no
                    // trimming or empty check, so empty text is still posted.
                    var formContent = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("access_token", access.OrEmpty()),
                        new KeyValuePair<string, string>("id", userId),
                        new KeyValuePair<string, string>("text", text)
                    });
                    // This call goes to the ReportUser path instead of GetUserData.
                    var response = await HttpClientHelper.Client.PostAsync(WebsiteUrl + API.v1 + Path.GlobalPath.User.ReportUser + Current.AccessToken, formContent);
                    string respond = await response.Content.ReadAsStringAsync();

                    //Here i am using Newtonsoft as Json serializer Newtonsoft.Json.JsonConvert.DeserializeObject

                    CodeObject objectResult = JsonConvert.DeserializeObject<CodeObject>(respond);
                    // The reply is parsed as CodeObject, and only its Status decides success.
                    if (objectResult != null && objectResult.Status == 200)
                    {
                        if (!Methods.Network.IsConnected)
                            throw new Exception(AppTools.GetLanguageValue("No_Internet"));

                        return (200, objectResult);
                    }

                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, errorObject);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    // As in the other calls, a failed send, a failed read or malformed JSON all
                    // return the same 404 code; only the message text differs.
                    return (404, "Error: " + e.Message);
                }
            }
        }
    }
}
