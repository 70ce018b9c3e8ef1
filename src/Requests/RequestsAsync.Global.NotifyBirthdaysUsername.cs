/*
 * Three authenticated POST calls share one pattern: check connectivity and the stored access
 * token, build a form with the token plus an optional user id or username, send it through
 * HttpClientHelper.ExecuteWithRetryAsync, then parse the JSON body. Each returns a tuple whose
 * Code is 200 with the parsed success object, 400 with an ErrorObject parsed from the same body,
 * or 404 with a text message after any exception has been reported through
 * Methods.DisplayReportResult. Callers must switch on Code before casting Data, because its type
 * differs per branch.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using InitializeBriteRio;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.User;
using static GaldaLia.RestApi.ApiRequest;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Global
        {
            /// <summary>
            /// Posts userId as "uid" to the s_stop_notify endpoint; on success Data is a
            /// CodeObject.
            /// </summary>
            public static async Task<(int Code, object Data)> StopNotifyAsync(string userId)
            {
                try
                {
                    // Both precondition checks throw the same message, so a lost connection and a
                    // null or empty token both land in the catch block and return 404 without
                    // contacting the server.
                    if (!Methods.Network.IsConnected)
                        throw new Exception(PublicEr.BriteRioTimeout);

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(PublicEr.BriteRioTimeout);

                    // The token is sent both in the form body and appended to the endpoint URL;
                    // userId is passed without any validation.
                    var formContent = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("uid", userId)
                    });

                    // The HTTP status code of the response is never inspected, so only the parsed
                    // body decides which result is returned.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(API_Request.s_stop_notify + Current.AccessToken, formContent), 4);

                    var respond = await response.Content.ReadAsStringAsync();
                    //example Result >> {"api_status": "200"} or {"api_status": "400" , "errors" : {"error_id":"Error ID","error_text":"Error Text"}}
                    GaldaLia.Classes.Global.CodeObject dataObject = JsonConvert.DeserializeObject<CodeObject>(respond);
                    // Success needs a parsed object whose Status is 200; an empty body gives null
                    // here and falls through to the error branch, while malformed JSON throws and
                    // ends as 404.
                    if (dataObject != null && dataObject.Status == 200)
                    {
                        // Connectivity is checked again after the reply arrives, so losing the
                        // connection during the call turns a parsed success into the 404 exception
                        // result.
                        if (!Methods.Network.IsConnected)
                            throw new Exception(PublicEr.BriteRioTimeout);

                        return (200, dataObject);
                    }

                    // The same body is parsed a second time as ErrorObject; Code is 400 even if
                    // that body holds no error fields.
                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception exception)
                {
                    // The exception is reported before returning, and its message is prefixed with
                    // _textException, so Data is a string in this branch.
                    Methods.DisplayReportResult(exception, _className, _read, 1897);
                    return (404, _textException + exception.Message);
                }
            }

            /// <summary>
            /// Sends only the access token; on success Data is a ListUsersObject.
            /// </summary>
            public static async Task<(int Code, object Data)> GetFriendsBirthdayAsync()
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(PublicEr.BriteRioTimeout);

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(PublicEr.BriteRioTimeout);

                    var formContent = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(API_Request.s_get_friends_birthday + Current.AccessToken, formContent), 4);

                    var respond = await response.Content.ReadAsStringAsync();
                    //example Result >> {"api_status": "200"} or {"api_status": "400" , "errors" : {"error_id":"Error ID","error_text":"Error Text"}}
                    ListUsersObject dataObject = JsonConvert.DeserializeObject<ListUsersObject>(respond);
                    // Same success rule as in StopNotifyAsync, applied to ListUsersObject.Status.
                    if (dataObject != null && dataObject.Status == 200)
                    {
                        if (!Methods.Network.IsConnected)
                            throw new Exception(PublicEr.BriteRioTimeout);

                        return (200, dataObject);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResult(exception, _className, _read, 1937);
                    return (404, _textException + exception.Message);
                }
            }

            /// <summary>
            /// Posts username to the s_check_username endpoint; on success Data is a TypeUrlObject.
            /// </summary>
            public static async Task<(int Code, object Data)> CheckTypeUrlAsync(string username)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(PublicEr.BriteRioTimeout);

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(PublicEr.BriteRioTimeout);

                    var formContent = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("username", username)
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(API_Request.s_check_username + Current.AccessToken, formContent), 4);

                    var respond = await response.Content.ReadAsStringAsync();
                    //example Result >> {"api_status": "200"} or {"api_status": "400" , "errors" : {"error_id":"Error ID","error_text":"Error Text"}}
                    GaldaLia.Classes.Global.TypeUrlObject dataObject = JsonConvert.DeserializeObject<TypeUrlObject>(respond);
                    if (dataObject != null && dataObject.Status == 200)
                    {
                        if (!Methods.Network.IsConnected)
                            throw new Exception(PublicEr.BriteRioTimeout);

                        return (200, dataObject);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception exception)
                {
                    // Passes a different numeric argument than the other two methods; otherwise
                    // the failure path matches theirs.
                    Methods.DisplayReportResult(exception, _className, _read, 1978);
                    return (404, _textException + exception.Message);
                }
            }
        }
    }
}
