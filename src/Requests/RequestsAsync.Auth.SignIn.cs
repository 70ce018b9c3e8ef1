/*
 * Posts form-encoded requests to the password login, social login and token deletion endpoints and
 * turns each JSON reply into a (status, object) pair. Each method first requires Current to hold
 * an API configuration and a non-empty access token, so Current must be set up before any call.
 * The result is 200 with a typed success object, 400 with an ErrorObject read from the same body,
 * or 404 with an "Error Message: " string when any exception is thrown. Exceptions are also
 * reported through Methods.DisplayReportResultTrack. Only DeleteTokenAsync changes shared state,
 * by logging the user out after a successful reply.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using GaldaLia.Classes.Auth;
using GaldaLia.Classes.Global;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Auth
        {
            /// <summary>
            /// The three values are sent as given, next to a fixed "type" of "login" and the result
            /// of decrypting the stored access token as "server_key".
            /// </summary>
            public static async Task<(int apiStatus, object respond)> AuthAsync(string username, string password, string timezone)
            {
                (int apiStatus, object respond) data;

                // Exceptions thrown anywhere below are caught at the end, including the
                // precondition checks and JSON parse errors, so callers get a 404 tuple instead of
                // an exception.
                try
                {
                    if (Current.BriteRioAPiConfigration == null)
                        throw new Exception("BriteRioAPiConfigration is null , please Initialize the API first");
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception("Access_Token Is Empty , please insert your Access_Token");


                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("server_key", Current.AccessToken.Decrypt()),
                        new KeyValuePair<string, string>("timezone", timezone),
                        new KeyValuePair<string, string>("username", username),
                        new KeyValuePair<string, string>("password", password),
                        new KeyValuePair<string, string>("type", "login")
                    });

                    var response = await ApiRequest.PostData("request_Login", string.Empty , BriteRioCloudLink.Url_LoginApi, formContent).ConfigureAwait(false);

                    // The wait for the reply body has no ConfigureAwait, but after the previous
                    // ConfigureAwait(false) the code may already be running off the caller's
                    // context.
                    var json = await response.Content.ReadAsStringAsync();

                    // api_status is compared as text, so both 200 and "200" in the JSON match; a
                    // missing key gives "" and goes to the error branch, while a body that is not
                    // a JSON object throws and ends as 404.
                    string statusCode = JObject.Parse(json)["api_status"]?.ToString() ?? "";

                    if (statusCode == "200")
                    {
                        if (Current.BriteRioAPiConfigration == null)
                            throw new Exception("BriteRioAPiConfigration is null , please Initialize the API first");

                        // The access_token field chooses the reply shape: the value "resend_email"
                        // is read as an AuthMessageObject, and any other value, including an empty
                        // one, is read as an AuthObject.
                        string token = "";
                        try
                        {
                            token = JObject.Parse(json)["access_token"]?.ToString() ?? "";
                        }
                        catch (Exception e)
                        {
                            // A failure while reading the token is reported but not rethrown, so
                            // login goes on with an empty token and takes the AuthObject branch.
                            Methods.DisplayReportResultTrack(e, ExceptionsController.Api, ExceptionsController.Call, 59);
                            token = "";
                        }

                        if (!string.IsNullOrEmpty(token) && token == "resend_email")
                        {
                            var respond = JsonConvert.DeserializeObject<AuthMessageObject>(json);
                            // AuthMessageObject keeps Status as a string, unlike AuthObject, so
                            // this compares against "200".
                            if (respond?.Status == "200")
                            {
                                return (Api_status : 200, respond);
                            }
                        }
                        else
                        {
                            var respond = JsonConvert.DeserializeObject<AuthObject>(json);
                            if (respond?.Status == 200)
                            {
                                return (Api_status : 200, respond);
                            }
                        }
                    }

                    // This is reached when api_status is not "200" or the success object's Status
                    // does not match; the same body is then read again as an ErrorObject.
                    var errorMessage = JsonConvert.DeserializeObject<ErrorObject>(json);
                    data = (Api_status : 400, errorMessage);
                    return data;
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception, ExceptionsController.Api, ExceptionsController.Call, 87);
                    data = (Api_status : 404, "Error Message: " + exception.Message);
                    return data;
                }
            }

            /// <summary>
            /// The provider's access token and provider name are posted with a fixed user_id of "0"
            /// and the decrypted server key.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> SocialLoginAsync(string accessToken, string provider)
            {
                (int apiStatus, object respond) data;

                try
                {
                    if (Current.BriteRioAPiConfigration == null)
                        throw new Exception("BriteRioAPiConfigration is null , please Initialize the API first");
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception("Access_Token Is Empty , please insert your Access_Token");

                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("server_key", Current.AccessToken.Decrypt()),
                        new KeyValuePair<string, string>("access_token", accessToken),
                        new KeyValuePair<string, string>("provider", provider),
                        new KeyValuePair<string, string>("user_id", "0")
                    });

                    var response = await ApiRequest.PostData("request_Login_Social", string.Empty, BriteRioCloudLink.Url_LoginSocialApi, formContent).ConfigureAwait(false);

                    var json = await response.Content.ReadAsStringAsync();

                    // There is no separate api_status check here; success depends only on the
                    // Status of the reply read as an AuthObject.
                    var respond = JsonConvert.DeserializeObject<AuthObject>(json);
                    if (respond?.Status == 200)
                    {
                        return (Api_status : 200, respond);
                    }

                    var errorMessage = JsonConvert.DeserializeObject<ErrorObject>(json);
                    data = (Api_status : 400, errorMessage);
                    return data;
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception, ExceptionsController.Api, ExceptionsController.Call, 133);
                    data = (Api_status : 404, "Error Message: " + exception.Message);
                    return data;
                }
            }

            // Delete token of logout Functions

            public static async Task<(int apiStatus, object respond)> DeleteTokenAsync()
            {
                (int apiStatus, object respond) data;

                try
                {
                    if (Current.BriteRioAPiConfigration == null)
                        throw new Exception("BriteRioAPiConfigration is null , please Initialize the API first");
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception("Access_Token Is Empty , please insert your Access_Token");

                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("server_key", Current.AccessToken.Decrypt()),

                    });

                    // Unlike the login calls, the stored access token is passed to PostData as its
                    // second argument and is also appended to the endpoint URL.
                    var response = await ApiRequest.PostData("request_DeleteToken", Current.AccessToken, BriteRioCloudLink.Url_DeleteTokenApi + Current.AccessToken, formContent).ConfigureAwait(false);

                    var json = await response.Content.ReadAsStringAsync();

                    var respond = JsonConvert.DeserializeObject<MessageObject>(json);
                    if (respond?.Status == 200)
                    {
                        // The local session is cleared only after the server confirms with Status
                        // 200; on any other reply or exception the user stays logged in.
                        Current.LogOut_User();

                        return (Api_status : 200, respond);
                    }

                    var errorMessage = JsonConvert.DeserializeObject<ErrorObject>(json);
                    data = (Api_status : 400, errorMessage);
                    return data;
                }
                catch (Exception exception)
                {
                    // As in the other methods, the exception is reported first and then turned
                    // into a 404 tuple carrying its message.
                    Methods.DisplayReportResultTrack(exception, ExceptionsController.Api, ExceptionsController.Call, 174);
                    data = (Api_status : 404, "Error Message: " + exception.Message);
                    return data;
                }
            }


        }





    }
}
